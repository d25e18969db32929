/*
 * Shows a grid of ideas from one of three sources: a category, a rating period or the user's
 * favorites. Each factory records its type and parameters in Arguments and attaches a matching
 * presenter. After a restart, OnCreate first asks PresenterManager for the saved presenter and,
 * failing that, rebuilds one from those Arguments; with no known type it sends the user to the
 * splash screen. Tapping an idea remembers it and opens the details activity. When the fragment
 * resumes, a vote the details activity left in IdeaDetailsActivity2.NewVote is applied to the
 * remembered item's counters, and the vote is cleared.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Views;

using Cytalio.Droid.Activities;
using Cytalio.Droid.Adapters;
using Cytalio.Droid.Presenters;
using Cytalio.Droid.Views;
using Cytalio.Models.Api;



using Cytalio.Droid.Ui;


using AlertDialog = Android.Support.V7.App.AlertDialog;
using Android.Support.V7.Widget;
using Cytalio.Droid.Tools;

namespace Cytalio.Droid.Fragments
{

    class IdeasListFragment : RecyclerListFragment<IdeaDataModel>
    {
        /// <summary>
        /// The idea and its adapter position from the last tap, kept so OnResume can update that
        /// row after the details screen returns.
        /// </summary>
        IdeaDataModel clickedData;
        int clickedDataPos;
        /// <summary>
        /// Argument keys and type values that the factories write and OnCreate reads back to
        /// rebuild a presenter.
        /// </summary>
        private const string FRAGMENT_TYPE = "fragmentType";
        private const string FRAGMENT_CATEGORY = "fragmentCategory";
        private const string FRAGMENT_RATING = "fragmentRating";
        private const string FRAGMENT_FAVORITES = "fragmentFavorites";
        private const string CATEGORY_ID = "fragmentCategoryId";

        private const string RATING_TIME = "fragmentRatingTime";

        public static IdeasListFragment CreateCategoryFragment(string title, int categoryId)
        {
            var fragment = new IdeasListFragment();

            var bundle = new Bundle();
            bundle.PutString(FRAGMENT_TYPE, FRAGMENT_CATEGORY);
            bundle.PutInt(CATEGORY_ID, categoryId);
            fragment.Arguments = bundle;
            // The title is not stored in Arguments; OnSaveInstanceState saves it under "title" so
            // it survives a restart.
            fragment.Title = title;
            fragment.presenter = new CategoryIdeasListPresenter(categoryId);
            return fragment;
        }

        public static IdeasListFragment CreateRatingFragment(string time)
        {
            var fragment = new IdeasListFragment();

            var bundle = new Bundle();
            bundle.PutString(FRAGMENT_TYPE, FRAGMENT_RATING);
            bundle.PutString(RATING_TIME, time);
            fragment.Arguments = bundle;
            fragment.presenter = new RatingIdeasListPresenter(time);
            return fragment;
        }

        public static IdeasListFragment CreateFavoritesFragment(Context ctx)
        {
            var fragment = new IdeasListFragment();

            var bundle = new Bundle();
            bundle.PutString(FRAGMENT_TYPE, FRAGMENT_FAVORITES);
            fragment.Arguments = bundle;
            fragment.Title = ctx.Resources.GetString(Resource.String.favorites_title);
            fragment.presenter = new FavoriteIdeasListPresenter();
            // Favorites get their own empty-state layout, which the base init inflates into the
            // view stub.
            fragment.emptyLayoutId = Resource.Layout.element_empty_favorites;
            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            itemLayoutId = Resource.Layout.element_idea;

            // On first creation the presenter set by the factory is kept. A fragment recreated by
            // the system is a new instance with its fields unset, so only that case needs a
            // presenter recovered here.
            if (savedInstanceState != null)
            {
                presenter = (RecyclerListPresenter<IdeaDataModel>)PresenterManager
                    .getInstance().restorePresenter(savedInstanceState);
                if (presenter == null)
                {
                    // When Arguments exist but lack FRAGMENT_TYPE, neither branch runs and
                    // presenter stays null.
                    if (Arguments != null && Arguments.ContainsKey(FRAGMENT_TYPE))
                    {
                        var type = Arguments.GetString(FRAGMENT_TYPE);
                        switch (type)
                        {
                            case FRAGMENT_CATEGORY:
                                // Missing values fall back to -1 for the category and "all" for
                                // the rating period.
                                presenter = new CategoryIdeasListPresenter(Arguments.GetInt(CATEGORY_ID, -1));
                                break;
                            case FRAGMENT_FAVORITES:
                                presenter = new FavoriteIdeasListPresenter();
                                break;
                            case FRAGMENT_RATING:
                                presenter = new RatingIdeasListPresenter(Arguments.GetString(RATING_TIME,"all"));
                                break;
                            default:
                                global::Firebase.Crash.FirebaseCrash.Report(new Exception("presenter is null, start splash"));
                                var intent = new Intent(activity, typeof(SplashActivity));
                                StartActivity(intent);
                                break;
                        }   
                    }
                    else if (Arguments == null)
                    {
                        global::Firebase.Crash.FirebaseCrash.Report(new Exception("presenter is null, start splash"));
                        var intent = new Intent(activity, typeof(SplashActivity));
                        StartActivity(intent);
                    }
                           
                }
                
                // Title and emptyLayoutId are restored whether or not the presenter was recovered.
                // A missing emptyLayoutId reads as 0, which the base init treats as no custom
                // empty layout.
                Title = savedInstanceState.GetString("title");
                emptyLayoutId = savedInstanceState.GetInt("emptyLayoutId");
            }
        }

        public override void OnResume()
        {
            base.OnResume();

            // NewVote is a static value set by the details activity. Requiring clickedData limits
            // the update to an idea opened from this list.
            if (clickedData != null && IdeaDetailsActivity2.NewVote != Votes.Null)
            {
                // Switching from dislike to like turns, for example, 5 likes and 3 dislikes into 6
                // and 2; a first like changes only likes. Any vote other than Like is counted as a
                // dislike.
                if (IdeaDetailsActivity2.NewVote == Votes.Like)
                {
                    clickedData.likes++;
                    if (clickedData.cur_user.Equals("dislike")) clickedData.dislikes--;
                    clickedData.cur_user = "like";
                }
                else
                {
                    clickedData.dislikes++;
                    if (clickedData.cur_user.Equals("like")) clickedData.likes--;
                    clickedData.cur_user = "dislike";
                }
                adapter.NotifyItemChanged(clickedDataPos);

                // Reset so the same vote is not applied again on the next resume.
                IdeaDetailsActivity2.NewVote = Votes.Null;
            }
        }

        protected override void init()
        {

            base.init();

            // Two columns in landscape, one otherwise.
            int spanCount = activity.Resources.Configuration.Orientation == Android.Content
                .Res.Orientation.Landscape ? 2 : 1;

            // 4 dp of spacing, converted to pixels.
            ItemDecoration = new GridSpacingItemDecoration(spanCount, Utils.dpToPx(4), false, activity);

            recyclerView.AddItemDecoration(ItemDecoration);

            var gridLayoutManager = new GridLayoutManager(activity, spanCount);

            recyclerView.SetLayoutManager(gridLayoutManager);
            recyclerView.HasFixedSize = true;
            recyclerView.SetItemViewCacheSize(10);
            recyclerView.DrawingCacheEnabled = true;
            recyclerView.DrawingCacheQuality = Android.Views.DrawingCacheQuality.High;

            // Replaces the RecyclerListAdapter set in base.init with an IdeasListAdapter. The
            // scroll listener attached by the base stays in place.
            adapter = new IdeasListAdapter(activity, itemLayoutId, this);
            recyclerView.SetAdapter(adapter);
        }

   
        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            PresenterManager.getInstance().savePresenter(presenter, outState);
            outState.PutString("title", Title);
            outState.PutInt("emptyLayoutId", emptyLayoutId);
        }

        public override void OnClick(View v)
        {
            int step = 0;
            try
            {
                clickedDataPos = recyclerView.GetChildAdapterPosition(v);
                // step records how far the method got, so the crash report shows which step threw.
                step = 1;
                if (clickedDataPos >= 0)
                {
                    clickedData = presenter.getItem(clickedDataPos);
                    var intent = new Intent(activity, typeof(IdeaDetailsActivity2));
                    var bundle = new Bundle();
                    step = 2;           
                    bundle.PutInt("id", clickedData.id);
                    bundle.PutString("idea_name", clickedData.title);
                    // The crop image is passed so the details screen can show the photo.
                    bundle.PutString("idea_photo", clickedData.image.album_crop);
                    intent.PutExtras(bundle);

                    Utils.sendEventToAnalytics(clickedData.id,clickedData.title,"idea","select_content");
                    activity.StartActivity(intent);
                }

            }
            catch (Exception e)
            {
                global::Firebase.Crash.FirebaseCrash.Report(new Exception("OnClick:" + clickedDataPos + "err:" + step + " " + e.Message));
            }

        }
    }
}
