using System.Linq;
using Android.App;
using Android.Gms.Ads;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Widget;
using Cytalio.Droid.Activities;
using Cytalio.StandIn.Server;
using Xunit;
using R = Cytalio.Droid.Resource;

namespace Cytalio.Tests.App
{
    public class IdeasListTests : AppTest
    {
        /// <summary>
        /// The view is looked up again on each use, so it follows whichever screen currently holds
        /// "rv".
        /// </summary>
        static RecyclerView List => (RecyclerView)AndroidHost.FindView("rv");

        /// <summary>
        /// Scrolls down 1000 pixels, which brings the next rows into view so the list asks for its
        /// next page.
        /// </summary>
        static void Scroll() => AndroidHost.Invoke(() => List.ScrollBy(0, 1000));

        /// <summary>
        /// Starts the refresh as a user's swipe on the "list_container" layout would.
        /// </summary>
        static void PullToRefresh() => AndroidHost.Invoke(() => ((SwipeRefreshLayout)AndroidHost.FindView("list_container")).PerformRefresh());

        /// <summary>
        /// Counts adapter items, so ad and loader rows are included; Count("tvTitle") counts only
        /// the idea titles that are shown.
        /// </summary>
        static int Items => AndroidHost.Invoke(() => List.GetAdapter().ItemCount);

        /// <summary>
        /// Views that exist but are not shown are not counted.
        /// </summary>
        static int Count(string id) => AndroidHost.Invoke(() => AndroidHost.FindViews(id).Count(v => v.IsShown));

        // A view of the list row at this adapter position.
        static T Row<T>(int position, int id) where T : Android.Views.View => AndroidHost.Invoke(() =>
            List.FindViewHolderForAdapterPosition(position).ItemView.FindViewById<T>(id));

        /// <summary>
        /// Uses FindViewHolderForAdapterPosition, so the position must be laid out, or there is no
        /// holder to read.
        /// </summary>
        static int Image(int position, int id) => AndroidHost.Invoke(() => Row<ImageView>(position, id).ImageResource);

        static string RowText(int position, int id) => AndroidHost.Invoke(() => Row<TextView>(position, id).Text);

        // The positions of the rows that show a loaded ad.
        static int[] AdRows() => AndroidHost.Invoke(() => List.ViewHolders.Select((h, i) => (h.ItemView as Android.Views.ViewGroup)?.GetChildAt(0) is AdView a && a.AdLoaded && a.IsShown ? i : -1)
            .Where(i => i >= 0).ToArray());

        /// <summary>
        /// The cast only holds while MainActivity is in front.
        /// </summary>
        static string Title() => AndroidHost.Invoke(() => ((MainActivity)AndroidHost.ForegroundActivity).SupportActionBar.Title);

        /// <summary>
        /// Waiting for the first title confirms that the chosen category's ideas have loaded and
        /// are not the previous screen's rows.
        /// </summary>
        static void OpenCategory(int row, string firstTitle)
        {
            AndroidHost.Tap("cat_title", row);
            Until(() => Text("tvTitle") == firstTitle, "the ideas of category row " + row);
        }

        [Fact]
        public void CategoriesShowTheServersCountsAndPullToRefreshReloads()
        {
            StartPastTour();
            Assert.Equal("Новые бизнес-идеи", Text("cat_title"));
            // The counts come from the server for the first four category rows.
            Assert.Equal(new[] { "35", "4", "3", "2" }, Enumerable.Range(0, 4).Select(i => Text("itemcount", i)));
            Assert.Equal(4, Count("itemcount"));
            // With the host offline the refresh fails and shows the retry button, which proves the
            // pull went to the server.
            AndroidHost.Online = false;
            PullToRefresh();
            Until(() => Shown("buttonTryAgain"), "the refresh to go to the server");
            AndroidHost.Online = true;
            // Back online, the retry reloads the categories up to the fifth row.
            AndroidHost.Tap("buttonTryAgain");
            Until(() => Text("cat_title", 4) == "Интернет-бизнес", "the categories again");
        }

        [Fact]
        public void CategoryIdeasShowTheUsersVotesPageToTheEndAndBackReturns()
        {
            StartPastTour();
            // Signed in, the rows show this user's own votes.
            SignIn();
            OpenCategory(1, "Кофейня на колёсах");
            Assert.Equal("Производство", Title());
            Assert.Equal("Мобильная кофейня в фургоне: низкий вход, быстрая окупаемость.", Text("tvDesc"));
            Assert.Equal("40", Text("tvCommentsCount"));
            Assert.Equal("https://127.0.0.1:9090/img/101/album_crop.png", AndroidHost.Invoke(() => ((ImageView)AndroidHost.FindView("ivImage")).LoadedUrl));
            Assert.Equal(new[] { R.Drawable.ic_thumb_up_gray_24dp, R.Drawable.ic_thumb_up_green_24dp, R.Drawable.ic_thumb_up_gray_24dp },
                Enumerable.Range(0, 3).Select(i => Image(i, R.Id.ivLike)));
            Assert.Equal(R.Drawable.ic_thumb_down_brown_24dp, Image(2, R.Id.ivDislike));
            // Pages hold ten ideas each, so scrolls take the count to 20, then 30, then 35 when
            // the last, short page of five arrives.
            foreach (int ideas in new[] { 20, 30, 35 })
            {
                Scroll();
                Until(() => Count("tvTitle") == ideas, ideas + " ideas");
            }
            // Position 34 is the 35th and last idea.
            Assert.Equal("Крафтовые свечи — вариант 5", Text("tvTitle", 34));
            Scroll();
            Until(() => Items == 36, "page 5 to end the list: 35 ideas, 1 ad, no loader row");
            // A pull to refresh at the end starts the paging over from the first page.
            PullToRefresh();
            Until(() => Count("tvTitle") == 10, "the first page again");
            // Scrolling from a fresh first page loads the second page again, so paging really
            // restarted.
            Scroll();
            Until(() => Count("tvTitle") == 20, "the second page again");
            // Leaving while a failed page waits to tell of it: the message is dropped.
            int errors = AndroidHost.Errors.Count;
            AndroidHost.Online = false;
            Scroll();
            AndroidHost.Online = true;
            AndroidHost.Back();
            Until(() => Text("cat_title", 1) == "Производство" && Title() == "Категории", "the categories");
            // The fixed 3.5 second wait gives a delayed page error time to appear before the count
            // is checked again.
            System.Threading.Thread.Sleep(3500);
            Assert.Equal(errors, AndroidHost.Errors.Count);
        }

        [Fact]
        public void RatingTabsFollowThePagerAndListTheirPeriod()
        {
            StartPastTour();
            // Drawer item 1 opens the rating screen.
            AndroidHost.Tap("nav_text", 1);
            Until(() => Text("tvTitle") == "Онлайн-школа" && Count("tvTitle") == 10, "the month's rating");
            // Tab 2 lists the all-time rating, which has 20 entries against the month's 10.
            AndroidHost.Tap("tabTextView", 2);
            Until(() => Count("tvTitle") == 20, "the rating of all time");
            Assert.Equal(2, AndroidHost.Invoke(() => ((ViewPager)AndroidHost.FindView("pager")).CurrentItem));
            // Moving the pager to page 1 must also move the tab host to tab 1, so the pager and
            // tabs stay in step both ways.
            AndroidHost.Invoke(() => ((ViewPager)AndroidHost.FindView("pager")).CurrentItem = 1);
            Until(() => Text("tvTitle", 2) == "Онлайн-школа", "the year's rating");
            Assert.Equal(1, AndroidHost.Invoke(() => ((TabHost)AndroidHost.FindView("tabHost")).CurrentTab));
        }

        [Fact]
        public void AdRowsOnlyWhenTheServerShowsAds()
        {
            StartPastTour();
            OpenCategory(1, "Кофейня на колёсах");
            // The only ad row sits at position 10, right after the first ten ideas.
            Until(() => AdRows().SequenceEqual(new[] { 10 }), "the ad row after ten ideas");
            // Store is shared with the other tests, so the finally block puts ShowAds back even if
            // an assertion fails.
            ApiServerHost.Store.ShowAds = "no";
            try
            {
                // The app starts again so it reads the server's new ad setting.
                StartPastTour();
                OpenCategory(1, "Кофейня на колёсах");
                Assert.Equal(11, Items); // 10 ideas and the loader row, no ad row
            }
            finally { ApiServerHost.Store.ShowAds = "yes"; }
        }

        [Fact]
        public void TappedIdeaOpensItsDetailsAndAVoteThereUpdatesTheRow()
        {
            StartPastTour();
            SignIn();
            OpenCategory(1, "Кофейня на колёсах");
            // Both counts are read before the vote, so the later check can compare against them.
            string likes = RowText(7, R.Id.tvLikeCount), dislikes = RowText(7, R.Id.tvDislikeCount);
            AndroidHost.Tap("tvTitle", 7);
            Until(() => AndroidHost.ForegroundActivity is IdeaDetailsActivity2 && Shown("tvLike"), "the details");
            // Row 7 holds the idea with id 108, passed to the details screen as the "id" extra.
            Assert.Equal(108, AndroidHost.ForegroundActivity.Intent.Extras.GetInt("id"));
            AndroidHost.Tap("llDislikeContainer");
            Until(() => IdeaDetailsActivity2.NewVote == Models.Api.Votes.Dislike, "the vote");
            AndroidHost.Back();
            // The row must count the new dislike without a reload, e.g. "12" becomes "13", while
            // the like count stays the same.
            Until(() => RowText(7, R.Id.tvDislikeCount) == (int.Parse(dislikes) + 1).ToString(), "the row to count the vote");
            Assert.Equal(likes, RowText(7, R.Id.tvLikeCount));
            Assert.Equal(R.Drawable.ic_thumb_down_brown_24dp, Image(7, R.Id.ivDislike));
        }
    }
}
