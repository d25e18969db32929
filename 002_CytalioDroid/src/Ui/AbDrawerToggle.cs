/*
 * Adapts the support drawer toggle so drawer movement never animates the action bar icon: every
 * slide event reaches the base toggle with an offset of zero.
 */
using Android.App;
using Android.Support.V4.Widget;
using Android.Views;
using Cytalio.Droid.Viewholders;

namespace Cytalio.Droid.Ui {
	class AbDrawerToggle : Android.Support.V7.App.ActionBarDrawerToggle {
		NavigationDrawerViewHolder vh;

		public AbDrawerToggle(Activity activity, DrawerLayout drawerLayout,
			int openDrawerContentDescRes,
			int closeDrawerContentDescRes
		) : base(activity, drawerLayout, openDrawerContentDescRes, closeDrawerContentDescRes) {
		}

		public override void OnDrawerSlide(View drawerView, float slideOffset) {
			// Passing 0 instead of slideOffset keeps the base toggle drawing its closed-state icon
			// while the drawer is dragged or animating.
			base.OnDrawerSlide(drawerView, 0);
		}
	}
}
