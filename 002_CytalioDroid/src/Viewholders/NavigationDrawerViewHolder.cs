/*
 * Controls the navigation drawer: it builds the four menu entries, places the account header above
 * them in the ListView and swaps the main content fragment when an entry is picked. Menu clicks,
 * exit and register each close the drawer first and act 500 ms later through a Handler. Because of
 * the header, adapter indexes are one less than ListView positions. update() rebuilds the header
 * when the login state changes, removing the old view and adding the new one, since
 * NavigationHeaderViewHolder inflates a fresh view each time.
 */
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Widget;
using Cytalio.Droid.Fragments;
using Cytalio.Droid.Tools;
using System.Collections.Generic;
using System;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.V4.Widget;

namespace Cytalio.Droid.Viewholders {
    class NavigationDrawerViewHolder {
        AppCompatActivity activity;
        DrawerLayout drawerLayout;
        LinearLayout drawerll;
        ListView listView;
        NavAdapter adapter;
        NavigationHeaderViewHolder navHeader;
        List<NavItem> items;

        /// <summary>
        /// Positive button of the exit dialog: clears the stored user, rebuilds the header in its
        /// logged-out form and shows a message.
        /// </summary>
        private class OnExitDialogListener : Java.Lang.Object, IDialogInterfaceOnClickListener {
            private NavigationDrawerViewHolder vh;

            public OnExitDialogListener(NavigationDrawerViewHolder vh) {
                this.vh = vh;
            }

            public void OnClick(IDialogInterface dialog, int which) {
                UserManager.ClearUser(vh.activity);
                // Runs after ClearUser so the rebuilt header reflects the cleared user.
                vh.update();
                Tools.Utils.showMessage(vh.activity, vh.activity.GetString(Resource.String.user_unlogined_text));
            }
        }

        public NavigationDrawerViewHolder(AppCompatActivity activity, DrawerLayout drawerLayout) {
            this.activity = activity;
            this.drawerLayout = drawerLayout;
            this.listView = (ListView)drawerLayout.FindViewById(Resource.Id.listViewNavDrawer);
            this.navHeader = new NavigationHeaderViewHolder(activity);
            // The handlers live on navHeader's delegate fields rather than on its view, so they
            // stay attached after update() inflates a new header view.
            navHeader.exitClickHandler += delegate (object sender, EventArgs args) {
                drawerLayout.CloseDrawer(GravityCompat.Start);
                // The delayed post runs after the drawer close has started, not within the same
                // click call.
                new Handler().PostDelayed(() => {
                    // A null negative listener means Cancel only dismisses the dialog.
                    new AlertDialog.Builder(activity, Resource.Style.AppCompatAlertDialogStyle)
                    .SetMessage(Resource.String.exit_dialog_message)
                    .SetPositiveButton(Resource.String.action_exit, new OnExitDialogListener(this))
                    .SetNegativeButton(Resource.String.action_cancel, (IDialogInterfaceOnClickListener)null)
                    .Show();
                }, 500);
            };
            navHeader.registerClickHandler += delegate (object sender, EventArgs args) {
                drawerLayout.CloseDrawer(GravityCompat.Start);
                // Hands the logged-out flow to UserManager once the drawer has begun closing.
                new Handler().PostDelayed(() => {
                    UserManager.NotLogined(activity);
                }, 500);
            };
            // Must run after the handlers are attached, since it adds navHeader.view to the list.
            fillList();
        }

        public void update() {
            // The old view must be removed before navHeader.update replaces the view property, or
            // the reference to it is lost.
            listView.RemoveHeaderView(navHeader.view);
            navHeader.update();
            // isSelectable false keeps the header from being checked or raising ItemClick.
            listView.AddHeaderView(navHeader.view, null, false);
        }

        /// <summary>
        /// position is an adapter index from 0 to 3; ListView needs +1 for the header. With update
        /// false only the highlight changes and the fragment stays.
        /// </summary>
        public void setItemChecked(int position, bool update = true) {
            adapter.HighlightItem(position);
            listView.SetItemChecked(position + 1, true);
            // Needed because HighlightItem only changes flags and does not redraw.
            adapter.NotifyDataSetChanged();
            if (update) {
                updateContent(position);
            }
        }

        /// <summary>
        /// Returns the first highlighted index, or 0 when none is highlighted.
        /// </summary>
        public int GetHighlightedItemIndex() {
            for (int a = 0; a < items.Count; a++) {
                if (items[a].highlighted) {
                    return a;
                }
            }
            return 0;
        }

        void fillList() {
            AddNavItems();
            listView.AddHeaderView(navHeader.view, null, false);
            adapter = new NavAdapter(activity, items);
            listView.Adapter = adapter;
            // e.Position counts the header as 0, so tapping the second menu entry (ListView
            // position 2) passes index 1.
            listView.ItemClick += delegate (object sender, AdapterView.ItemClickEventArgs e) {
                drawerLayout.CloseDrawer(GravityCompat.Start);
                new Handler().PostDelayed(() => {
                    setItemChecked(e.Position - 1);
                }, 500);
            };
        }

        void AddNavItems() {
            items = new List<NavItem>();
            // The order here fixes indexes 0 to 3, which the nav_N icon names and updateContent's
            // switch both use.
            NavItem item1 = new NavItem { imageId = 0, title = activity.GetString(Resource.String.nav_menu_categories), highlightable = true };
            NavItem item2 = new NavItem { imageId = 1, title = activity.GetString(Resource.String.nav_menu_rating), highlightable = true };
            NavItem item3 = new NavItem { imageId = 2, title = activity.GetString(Resource.String.nav_menu_favorites), highlightable = true };
            NavItem item4 = new NavItem { imageId = 3, title = activity.GetString(Resource.String.nav_menu_settings), highlightable = true };
            items.AddRange(new NavItem[] { item1, item2, item3, item4 });

        }

        void updateContent(int itemPosition) {
            // Pops the whole back stack, including the bottom entry, so the new top-level screen
            // starts with no back history.
            activity.SupportFragmentManager.PopBackStack(null, FragmentManager.PopBackStackInclusive);
            // An index outside 0 to 3 still pops the back stack but places no new fragment.
            switch (itemPosition) {
                case 0:
                    var transaction1 = activity.SupportFragmentManager.BeginTransaction();
                    var fragment1 = new CategoriesListFragment();
                    transaction1.Replace(Resource.Id.content_frame, fragment1);
                    transaction1.Commit();
                    break;
                case 1:
                    var transaction2 = activity.SupportFragmentManager.BeginTransaction();
                    var fragment2 = new RatingPagerFragment();
                    transaction2.Replace(Resource.Id.content_frame, fragment2);
                    transaction2.Commit();
                    break;
                case 2:
                    var transaction3 = activity.SupportFragmentManager.BeginTransaction();
                    // Favorites is built by a factory method that takes the activity, unlike the
                    // other screens.
                    var fragment3 = IdeasListFragment.CreateFavoritesFragment(activity);
                    transaction3.Replace(Resource.Id.content_frame, fragment3);
                    transaction3.Commit();
                    break;
                case 3:
                    var transaction4 = activity.SupportFragmentManager.BeginTransaction();
                    var fragment4 = new PreferencesFragment();
                    transaction4.Replace(Resource.Id.content_frame, fragment4);
                    transaction4.Commit();
                    break;
            }
        }
    }
}
