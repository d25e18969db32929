/*
 * Hosts the navigation drawer, toolbar and fragment content, and keeps the drawer toggle, title
 * and highlighted drawer item in step with the fragment back stack. OnCreate wires the toggle, the
 * toolbar and a back-stack listener, then restores the title, indicator state and drawer position
 * from a saved bundle whose keys OnSaveInstanceState writes. Each back-stack change calls
 * updateToolbar, which shows the drawer indicator only when the stack is empty and takes the title
 * from the fragment in the content frame. Back first closes an open drawer, then pops fragments,
 * and at the root needs two presses within two seconds to leave.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Cytalio.Droid.Tools;
using Cytalio.Droid.Ui;
using Cytalio.Droid.Viewholders;
using System;
using Android.Support.V4.Widget;
using Android.Support.V4.App;
using Cytalio.Droid.Views;

namespace Cytalio.Droid.Activities {
	[Activity(Label = "@string/app_name", Theme = "@style/AppTheme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
	public class MainActivity : AppCompatActivity {
		DrawerLayout drawerLayout;
		/// <summary>
		/// Listens for the drawer opening and closing, and later receives SyncState, configuration
		/// changes and menu taps from this activity.
		/// </summary>
		AbDrawerToggle drawerToggle;
		NavigationDrawerViewHolder navigationVh;
		/// <summary>
		/// Set by the first Back press at the root and cleared 2000 ms later; while it is set, the
		/// next Back leaves the activity.
		/// </summary>
		bool doubleBackToExitPressedOnce;

		protected override void OnCreate(Bundle savedInstanceState) {
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.activity_main);

			drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
			drawerToggle = new AbDrawerToggle(this, drawerLayout, Resource.String.drawer_open, Resource.String.drawer_close);
			drawerLayout.AddDrawerListener(drawerToggle);

			var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
			SetSupportActionBar(toolbar);
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			SupportActionBar.SetDisplayShowHomeEnabled(true);

			if (Android.OS.Build.VERSION.SdkInt == Android.OS.BuildVersionCodes.Kitkat)
				Window.AddFlags(Android.Views.WindowManagerFlags.TranslucentStatus);

			if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.Lollipop)
				Window.AddFlags(Android.Views.WindowManagerFlags.DrawsSystemBarBackgrounds);

			SupportFragmentManager.AddOnBackStackChangedListener(new OnBackStackCountChangeListener(this));

			navigationVh = new NavigationDrawerViewHolder(this, drawerLayout);
			// A fresh start checks item 0 and lets the holder act on it; a restore re-checks the
			// saved index with update false.
			navigationVh.setItemChecked(savedInstanceState == null ? 0 : savedInstanceState.GetInt("nav_position"), savedInstanceState == null);

			if(savedInstanceState != null) {
				SupportActionBar.Title = savedInstanceState.GetString("title");
				drawerToggle.DrawerIndicatorEnabled = savedInstanceState.GetBoolean("indicator");
			}

			AppRater.app_launched(this);
		}

		/// <summary>
		/// Passes memory pressure on to Glide so its image caches shrink; OnLowMemory clears them
		/// outright.
		/// </summary>
		public override void OnTrimMemory([Android.Runtime.GeneratedEnum] Android.Content.TrimMemory level) {
			base.OnTrimMemory(level);
			Com.Bumptech.Glide.Glide.Get(this).TrimMemory((int)level);
		}

		public override void OnLowMemory() {
			base.OnLowMemory();
			Com.Bumptech.Glide.Glide.Get(this).ClearMemory();
		}

		public void update() {
			navigationVh.update();
		}

		public void setNavPosition(int position, bool update = true) {
			navigationVh.setItemChecked(position, update);
		}

		protected override void OnResume() {
			base.OnResume();
			update();
		}

		public override bool OnOptionsItemSelected(IMenuItem item) {
			// The toggle gets the Home tap first so it can open or close the drawer; only when it
			// declines does Home act as Back.
			if (drawerToggle.OnOptionsItemSelected(item)) {
				return true;
			}
			if (item.ItemId == Android.Resource.Id.Home) {
				OnBackPressed();
			}
			return base.OnOptionsItemSelected(item);
		}

		void setTitle(string title) {
			if (SupportActionBar != null && title != null)
				SupportActionBar.Title = title;
		}

		protected override void OnSaveInstanceState(Bundle outState) {
			base.OnSaveInstanceState(outState);
			outState.PutString("title", SupportActionBar.Title);
			outState.PutBoolean("indicator", drawerToggle.DrawerIndicatorEnabled);
			outState.PutInt("nav_position", navigationVh.GetHighlightedItemIndex());
		}

		public override void OnAttachFragment(Android.Support.V4.App.Fragment fragment) {
			base.OnAttachFragment(fragment);
			if (fragment is IBaseView) {
				setTitle(((IBaseView)fragment).Title);
			}
		}

		public override void OnBackPressed() {
			if (drawerLayout.IsDrawerOpen(Android.Support.V4.View.GravityCompat.Start)) {
				drawerLayout.CloseDrawer(Android.Support.V4.View.GravityCompat.Start);
			} else {
				// With fragments on the back stack, Back pops one at once; the two-press rule
				// applies only at the root.
				if (doubleBackToExitPressedOnce || SupportFragmentManager.BackStackEntryCount > 0) {
					base.OnBackPressed();
					return;
				}
				doubleBackToExitPressedOnce = true;
				Utils.showMessage(this, GetString(Resource.String.click_back_twice));

				new Handler().PostDelayed(new System.Action(() => {
					doubleBackToExitPressedOnce = false;
				}), 2000);
			}
			
		}

		/// <summary>
		/// Bridges Java back-stack callbacks to updateToolbar on the owning activity.
		/// </summary>
		class OnBackStackCountChangeListener : Java.Lang.Object, Android.Support.V4.App.FragmentManager.IOnBackStackChangedListener {
			readonly MainActivity activity;

			public OnBackStackCountChangeListener(MainActivity activity) {		
				this.activity = activity;
			}

			public void OnBackStackChanged() {
				activity.updateToolbar();
			}
		}

		void updateToolbar() {
			var backStackCount = SupportFragmentManager.BackStackEntryCount;

			if (drawerToggle != null) {
				// Example: with one fragment pushed the count is 1, so the drawer indicator is
				// disabled; at 0 it is enabled again.
				drawerToggle.DrawerIndicatorEnabled = backStackCount == 0;
			}
			
			var fragment = SupportFragmentManager.FindFragmentById(Resource.Id.content_frame) as IBaseView;
			if (fragment != null) {
				setTitle(fragment.Title);
			}

		}

		protected override void OnPostCreate(Bundle savedInstanceState) {
			base.OnPostCreate(savedInstanceState);
			drawerToggle.SyncState();
		}

		/// <summary>
		/// Orientation and screen size changes are declared as handled, so the activity is not
		/// recreated and the toggle must be told directly.
		/// </summary>
		public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) {
			base.OnConfigurationChanged(newConfig);
			drawerToggle.OnConfigurationChanged(newConfig);
		}
	}
}
