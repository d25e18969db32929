/*
 * Covers the favourites list in its two stores. Signed out it uses the local BookmarksDB, written
 * directly or through the details screen's button; signed in it uses the server. The tests read
 * the list's titles on the UI thread, swipe rows of its RecyclerView and reach the favourites
 * through the drawer. The signed-in tests remove the ideas they left on the server through the
 * list's presenter, so later runs start from the same server state.
 */
using System.Linq;
using System.Threading;
using Android.App;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Cytalio.Droid.Activities;
using Cytalio.Droid.Presenters;
using Cytalio.Models.Db;
using Xunit;

namespace Cytalio.Tests.App
{
    public class FavoritesTests : AppTest
    {
        const string School = "Онлайн-школа", Tea = "Интернет-магазин чая"; // ideas 401, 402

        static void StartSignedOutWithNoLocalBookmarks()
        {
            StartPastTour();
            // StartPastTour deletes only the preferences, so local bookmarks from earlier tests
            // are cleared here; with no stored token the app is signed out.
            new BookmarksDB().ClearAll();
        }

        static int[] LocalIds() => new BookmarksDB().GetIds().ToArray();

        static string[] Rows() => AndroidHost.Invoke(() => AndroidHost.FindViews("tvTitle").Select(v => ((Android.Widget.TextView)v).Text).ToArray());

        static void OpenFavorites(string shown)
        {
            AndroidHost.Tap("nav_text", 0);
            AndroidHost.Tap("nav_text", 2);
            // The action bar title tells the favourites screen apart from the others; when no idea
            // is expected, the empty-state star is awaited instead of a row.
            Until(() => AndroidHost.Invoke(() => ((MainActivity)AndroidHost.ForegroundActivity).SupportActionBar.Title) == "Избранное"
                && (shown == null ? Shown("ic_star") : Rows().Contains(shown)), "favourites with " + shown);
        }

        // Bookmarks idea 401 + row on its details screen, from the categories.
        static void BookmarkOnDetails(int row, string title)
        {
            AndroidHost.Tap("cat_title", 4);
            Until(() => Rows().Contains(title), title);
            // row picks the idea within the fifth category, and the fab on its details screen adds
            // the bookmark.
            AndroidHost.Tap("clPostHolder", row);
            Until(() => Text("ideaTitle") == title && Text("tvIdeaText") != null, "the details of " + title);
            AndroidHost.Tap("fab");
            Until(() => AndroidHost.LastMessage == "Идея добавлена в избранное", "the bookmark");
            AndroidHost.Back();
            Until(() => AndroidHost.ForegroundActivity is MainActivity, "the list");
        }

        /// <summary>
        /// Runs the swipe on the UI thread and passes on whether the list accepted it.
        /// </summary>
        static bool Swipe(int row) => AndroidHost.Invoke(() => ((RecyclerView)AndroidHost.FindView("rv")).Swipe(row));

        [Fact]
        public void SignedOutBookmarkIsKeptLocallyAndListedAfterRestart()
        {
            StartSignedOutWithNoLocalBookmarks();
            BookmarkOnDetails(0, School);
            Assert.Equal(new[] { 401 }, LocalIds());
            StartAgain();
            Until(() => Text("cat_title", 1) == "Производство", "the categories");
            OpenFavorites(School);
            Assert.Equal(new[] { School }, Rows());
        }

        [Fact]
        public void EmptyFavoritesTapGoesToCategories()
        {
            StartSignedOutWithNoLocalBookmarks();
            OpenFavorites(null);
            AndroidHost.Tap("root");
            Until(() => Text("cat_title", 1) == "Производство", "the categories");
        }

        [Fact]
        public void SwipeUndoPutsTheRowBackAndOtherwiseDeletesLocally()
        {
            StartSignedOutWithNoLocalBookmarks();
            new BookmarksDB().Add(401);
            new BookmarksDB().Add(402);
            OpenFavorites(Tea);
            // The swiped row leaves the list at once, and the snackbar offers an undo.
            Assert.True(Swipe(0));
            Assert.Equal(new[] { Tea }, Rows());
            Assert.Equal("Идея удалена из избранного [Отменить]", AndroidHost.LastMessage);
            Assert.True(AndroidHost.Invoke(() => Snackbar.Current.PerformAction()));
            Assert.Equal(new[] { School, Tea }, Rows());
            Assert.True(Swipe(1));
            // Without an undo the local delete is not immediate, so it is awaited before the table
            // and the rows are checked.
            Until(() => !LocalIds().Contains(402), "the local delete");
            Assert.Equal(new[] { 401 }, LocalIds());
            Assert.Equal(new[] { School }, Rows());
        }

        [Fact]
        public void SignedInBookmarkGoesToTheServerAndSwipeDeletesItThere()
        {
            StartSignedOutWithNoLocalBookmarks();
            SignIn("maria@example.com", "secret4");
            BookmarkOnDetails(1, Tea);
            BookmarkOnDetails(0, School);
            // Signed in, the bookmarks go to the server and none go to the local table.
            Assert.Empty(LocalIds());
            OpenFavorites(Tea);
            Assert.True(Swipe(Rows().ToList().IndexOf(School)));
            // A reload before the delete binds the swiped row's holder to another idea.
            AndroidHost.Invoke(() => ((Android.Support.V4.Widget.SwipeRefreshLayout)AndroidHost.FindView("list_container")).PerformRefresh());
            Until(() => Rows().Length == 2, "the reloaded favourites");
            // The fixed 3500 ms pause gives the pending delete time to run before the list is
            // reopened from the server.
            Thread.Sleep(3500);
            AndroidHost.Tap("nav_text", 0);
            AndroidHost.Tap("nav_text", 2);
            Until(() => Rows().SequenceEqual(new[] { Tea }), "the server's favourites without " + School);
            // School was deleted by the swipe, and removing idea 402 through the presenter leaves
            // neither idea bookmarked for this account.
            AndroidHost.Invoke(() => new FavoriteIdeasListPresenter().removeFavoriteById(402));
        }

        [Fact]
        public void SignInMovesLocalBookmarksToTheServer()
        {
            StartSignedOutWithNoLocalBookmarks();
            new BookmarksDB().Add(402);
            int before = AndroidHost.Messages.Count;
            SignIn("oleg@example.com", "secret3");
            // Signing in moves the local bookmark to the server and empties the table.
            Until(() => LocalIds().Length == 0, "the local table cleared");
            OpenFavorites(Tea);
            // Only messages since the sign-in are checked, so an earlier connection error cannot
            // fail the test.
            Assert.DoesNotContain("Ошибка соединения, попробуйте ещё раз", AndroidHost.Messages.Skip(before));
            AndroidHost.Invoke(() => new FavoriteIdeasListPresenter().removeFavoriteById(402));
        }
    }
}
