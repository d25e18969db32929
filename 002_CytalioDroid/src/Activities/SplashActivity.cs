/*
 * Routes the launch. A notification intent goes to the notification handler, a first launch goes
 * to the welcome screens, and otherwise a splash screen stays up while categories load on a
 * background thread. The activity is itself the data source for that request, so its success or
 * failure callback builds a bundle and starts the main activity with it, closing the splash.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.App;
using Cytalio.Droid.Tools;
using BiziModels = Cytalio.Models.Api;
using Cytalio;
using Cytalio.Droid.Firebase;
using Cytalio.Interfaces;

using System;
using System.Diagnostics;
using Android.Content;
using Newtonsoft.Json;

namespace Cytalio.Droid.Activities {

	[Activity(Label = "@string/app_name", MainLauncher = true, 
		Icon = "@mipmap/ic_icon", 
		ClearTaskOnLaunch = true, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class SplashActivity : Activity, IApiModelDataSource {

		Stopwatch watch;

		protected override void OnCreate(Bundle savedInstanceState) {
			base.OnCreate(savedInstanceState);
			AppCompatDelegate.CompatVectorFromResourcesEnabled = true;
			StartInitializator.Start(this);

			var ads = new BiziModels.Ads();
			// A "message-type" extra marks a launch from a push notification; no layout is set on
			// this path.
			if (Intent.Extras?.GetString("message-type") != null) {
				UserManager.LoadUser(this);
				FcmNotification.HandleNotificationData(this, Intent.Extras);
				return;
			}
			if (Preferences.Instance.AppFirstLaunch) {
				ads.Showads();
				Preferences.Instance.FirstLaunched(this);
				Intent intent = new Intent(this, typeof(WelcomeScreenActivity));
				StartActivity(intent);
				Finish();
				return;
			}

			UserManager.LoadUser(this);
			ads.Showads();
			SetContentView(this.Resources.Configuration.Orientation == Android.Content.Res.Orientation.Portrait ? Resource.Layout.SplashActivity : Resource.Layout.SplashActivityLand);

			if (Android.OS.Build.VERSION.SdkInt == Android.OS.BuildVersionCodes.Kitkat)
				Window.AddFlags(Android.Views.WindowManagerFlags.TranslucentStatus);

			if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.Lollipop)
				Window.AddFlags(Android.Views.WindowManagerFlags.DrawsSystemBarBackgrounds);

			watch = Stopwatch.StartNew();

			new Java.Lang.Thread(new System.Action(() => {
				BiziModels.Categories categoryModel = new BiziModels.Categories();
				// Runs off the UI thread; its result comes back through the callbacks below, which
				// switch back to the UI thread themselves.
				categoryModel.Find(this);
			})).Start();
		}

		private void runApp(Bundle bundle) {
			Intent intent = new Intent(this, typeof(MainActivity));
			intent.PutExtras(bundle);
			Finish();
			OverridePendingTransition(Resource.Animation.hold_still, Resource.Animation.fade_out);
			StartActivity(intent);
			OverridePendingTransition(Resource.Animation.hold_still, Resource.Animation.fade_out);
		}

		public object GetView() {
			return null;
		}

		/// <summary>
		/// Results reported by the User model are ignored, so only the categories result starts the
		/// app; it is passed on as JSON under "data".
		/// </summary>
		public void ApiModelSuccessResult(object result, object modelSender, object lastResult) {
			if (modelSender is BiziModels.User)
				return;
			Bundle bundle = new Bundle();
			bundle.PutString("data", JsonConvert.SerializeObject(result));
			RunOnUiThread(new System.Action(() => {
				long time = watch.ElapsedMilliseconds;
				new Handler().PostDelayed(new System.Action(() => {
					runApp(bundle);
				}), Resources.GetInteger(Resource.Integer.config_shortAnimTime) - time);
			}));
		}

		public void ApiModelSuccessFailed(object error, object modelSender, object lastResult) {
			if (modelSender is BiziModels.User)
				return;
			Bundle bundle = new Bundle();
			bundle.PutString("error", JsonConvert.SerializeObject(error));
			RunOnUiThread(new System.Action(() => {
				runApp(bundle);
			}));
		}
	}
}
