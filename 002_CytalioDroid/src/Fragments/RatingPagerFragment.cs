/*
 * Rating screen with three tabs kept in step with a ViewPager whose pages are idea list fragments,
 * one per period. The view is built once and returned again on later OnCreateView calls. A tab
 * change moves the pager and a page swipe selects the matching tab. Each handler compares
 * positions first, so the two do not keep setting each other. The pages are child fragments that a
 * state pager adapter creates on demand.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Cytalio.Droid.Adapters;
using Cytalio.Droid.Tools;
using Cytalio.Droid.Views;
using V4 = Android.Support.V4;
using V4Fragment=Android.Support.V4.App.Fragment;

namespace Cytalio.Droid.Fragments
{
    public class RatingPagerFragment : BaseFragment
    {
        /// <summary>
        /// Must match the number of tabs added and the positions handled in GetItem.
        /// </summary>
        const int PagesCount = 3;
        private View view;
        TabHost mTabHost;
        V4.View.ViewPager viewPager;
        V4.View.PagerAdapter adapter;
        public override void OnAttach(Android.Content.Context activity)
        {
            base.OnAttach(activity);
            Title = GetString(Resource.String.rating);
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater,
            ViewGroup container,
            Bundle savedInstanceState)
        {
            // Reusing the saved view avoids building the tabs and pager again and attaching their
            // handlers a second time.
            if (view != null)
            {
                return view;
            }
            
            view = inflater.Inflate(Resource.Layout.RatingFragment, container, false);

            mTabHost = (TabHost)view.FindViewById(Resource.Id.tabHost);
            // Setup is required before adding tabs when the TabHost comes from a layout and not
            // from a TabActivity.
            mTabHost.Setup();
            mTabHost.TabWidget.SetDividerDrawable(null);

            View month = createTabView(mTabHost.Context, GetString(Resource.String.month));
            View year = createTabView(mTabHost.Context, GetString(Resource.String.year));
            View all = createTabView(mTabHost.Context, GetString(Resource.String.all));
            
            // Every tab uses the system tab content id, and the pager supplies what the user sees.
            mTabHost.AddTab(mTabHost.NewTabSpec(GetString(Resource.String.month)).
                            SetIndicator(month).
                            SetContent(Android.Resource.Id.Tabcontent));

            mTabHost.AddTab(mTabHost.NewTabSpec(GetString(Resource.String.year)).
                            SetIndicator(year).
                SetContent(Android.Resource.Id.Tabcontent));

            mTabHost.AddTab(mTabHost.NewTabSpec(GetString(Resource.String.all)).
                            SetIndicator(all).
                            SetContent(Android.Resource.Id.Tabcontent));
            // viewPager is assigned below. This handler is attached after the tabs are added, so
            // it only runs once the pager exists.
            mTabHost.TabChanged += (sender, e) =>
                {
                    if (viewPager.CurrentItem != mTabHost.CurrentTab)
                        viewPager.CurrentItem = mTabHost.CurrentTab;
                };
            viewPager = (V4.View.ViewPager)view.FindViewById(Resource.Id.pager);
            viewPager.PageSelected += (sender, e) =>
            {
                int page = viewPager.CurrentItem;
                if (mTabHost.CurrentTab != page)
                {
                    mTabHost.CurrentTab = page;
                    mTabHost.TabWidget.FocusCurrentTab(page);
                }
            };
            // The pages are this fragment's children, so they are kept and restored with it.
            adapter = new MyFragmentPagerAdapter(ChildFragmentManager);
            viewPager.Adapter = adapter;

            return view;
        }

        private View createTabView(Android.Content.Context context, string text)
        {
            View view = LayoutInflater.From(context).Inflate(Resource.Layout.TabLayout, null);
            // Tab width grows with the label: a 4-character label gives 40 + 40 = 80 dp, and the
            // height is fixed at 50 dp.
            Android.Widget.LinearLayout.LayoutParams layoutParams = new Android.Widget.LinearLayout.LayoutParams(Utils.dpToPx(40 + text.Length * 10), Utils.dpToPx(50));
            view.LayoutParameters = layoutParams;
            TextView tv = (TextView)view.FindViewById(Resource.Id.tabTextView);
            tv.Text = text;
            return view;
        }
        private class MyFragmentPagerAdapter : V4.App.FragmentStatePagerAdapter
        {
            public MyFragmentPagerAdapter(V4.App.FragmentManager fm) : base(fm)
            {

            }

            public override int Count
            {
                get { return PagesCount; }
            }
            /// <summary>
            /// PositionNone makes the pager treat every page as changed when its data changes, so
            /// pages are rebuilt instead of reused.
            /// </summary>
            public override int GetItemPosition(Java.Lang.Object @object)
            {
                return PositionNone;
            }

            public override V4.App.Fragment GetItem(int position)
            {
                // Positions 0, 1 and 2 follow the tab order. Any other position would pass an
                // empty type.
                string type = "";
                switch (position)
                {
                    case 0: type = "month"; break;
                    case 1: type = "year"; break;
                    case 2: type = "all"; break;
                }
                return IdeasListFragment.CreateRatingFragment(type);
            }
        }
    }
}
