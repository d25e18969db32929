/*
 * Opens ideas from the second category's list and checks the details screen: its header and
 * content blocks, the gallery and its full-screen view, the video, votes, bookmarks and sharing.
 * Open starts past the tour and waits for the list while online, and only then applies the
 * requested network state, so an offline open reaches the details screen with its load failing.
 * AndroidHost.Online is static, so Open resets it and the tests that turn it off turn it back on.
 * Panel and Icon read the view animator's page and an image's screen description on the UI thread.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Widget;
using Com.Google.Android.Youtube.Player;
using Cytalio.Droid.Activities;
using Cytalio.Droid.Viewholders;
using Xunit;

namespace Cytalio.Tests.App
{
    public class IdeaDetailsTests : AppTest
    {
        /// <summary>
        /// Null while another activity is in front, which the waits use to tell whether the details
        /// screen has opened.
        /// </summary>
        static IdeaDetailsActivity2 Details => AndroidHost.ForegroundActivity as IdeaDetailsActivity2;

        // Opens the k-th idea (id 101 + k) of "Производство" from its list, after a new start or from the open list.
        static void Open(int k, bool start = true, bool online = true)
        {
            AndroidHost.Online = true;
            if (start)
            {
                StartPastTour();
                AndroidHost.Tap("cat_title", 1);
            }
            Until(() => Text("tvTitle", k) != null, "the ideas");
            // The list itself always loads online; only the details load sees the requested state.
            AndroidHost.Online = online;
            AndroidHost.Tap("tvTitle", k);
            // Offline, the caller waits for the error panel itself.
            if (online) Until(() => Details != null && Text("ideaTitle") != "" && Shown("recyclerView"), "the idea");
        }

        /// <summary>
        /// 0 is the content page once an idea has loaded.
        /// </summary>
        static int Panel => AndroidHost.Invoke(() => ((ViewAnimator)AndroidHost.FindView("viewAnimator")).DisplayedChild);
        /// <summary>
        /// As the tests compare them, an image's description is a bracketed resource name or
        /// contains the loaded URL.
        /// </summary>
        static string Icon(string id) => AndroidHost.Invoke(() => ((ImageView)AndroidHost.FindView(id)).ScreenDescription().Trim());

        [Fact]
        public void AnIdeaFromTheListShowsItsHeaderAndEveryBlock()
        {
            Open(0);
            Assert.Equal("Кофейня на колёсах", Text("ideaTitle"));
            Assert.Equal("Анна Смирнова, 01.06.2025", Text("authorName"));
            Assert.Contains("/img/101/album_big.png", Icon("image"));
            Assert.True(Shown("image_share"));
            AndroidHost.Invoke(() =>
            {
                var row0 = ((Android.Support.V7.Widget.RecyclerView)AndroidHost.FindView("recyclerView")).ViewHolders.First();
                Assert.IsType<IdeaDetailsViewHolder>(row0);
                // head, 2 p, subhead, 3 li, photo, gif, text_image, quote, text_gray, key_text, 3 dividers,
                // one gallery of 3 files, video, speech, one block of 2 links
                Assert.Equal(20, ((LinearLayout)row0.ItemView.FindViewById(Cytalio.Droid.Resource.Id.llIdeaContainer)).ChildCount);
            });
            // Text from each kind of block must be on screen, and the gif is checked by its URL.
            foreach (var text in new[] { "Кофе там, где люди", "Что понадобится", "Фургон или прицеп", "Средний чек 250 ₽", "— владелец кофейни",
                "Цифры приблизительные и зависят от города.", "Выручка: 300 000 ₽ в месяц", "владелец трёх кофеен", "Похожая идея: мини-пекарня" })
                Assert.True(OnScreen(text), text);
            Assert.Contains("/img/101/anim.gif", AndroidHost.Screen());
            // Tapping the link text opens the linked idea in a details screen.
            Assert.True(AndroidHost.TapText("Похожая идея: мини-пекарня"));
            Until(() => Details != null && Text("ideaTitle") == "Мини-пекарня", "the linked idea");
        }

        [Fact]
        public void AServerErrorShowsTheErrorPanelAndUpdateReloads()
        {
            Open(1, online: false);
            Until(() => Details != null && Shown("updateLoad"), "the error panel");
            AndroidHost.Online = true;
            // The panel is read in the same UI-thread call as the tap, so it shows page 1, which
            // the tap switches to before the reload ends.
            Assert.Equal(1, AndroidHost.Invoke(() => { AndroidHost.Tap("updateLoad"); return Panel; }));
            Until(() => Text("ideaTitle") == "Мини-пекарня" && Panel == 0, "the idea after update");
        }

        [Fact]
        public void TheGalleryCountsItsPagesAndATapOpensThemFullScreen()
        {
            Open(0);
            // Pages count from 0, so item 1 shows as 2/3.
            AndroidHost.Invoke(() => ((ViewPager)AndroidHost.FindView("vpImages")).CurrentItem = 1);
            Assert.Equal("2/3", Text("tvCount"));
            AndroidHost.Tap("imageView");
            // Tapping the image opens all three URLs full screen at the same page, with a 1-based
            // title.
            Until(() => AndroidHost.ForegroundActivity is ImageFullscreenActivity, "the full-screen images");
            var full = AndroidHost.ForegroundActivity;
            Assert.Equal(3, full.Intent.Extras.GetStringArrayList("urls").Count);
            Assert.Equal("2 из 3", full.Title);
            Assert.Contains("/img/101/gallery2.png", Icon("imageView"));
            AndroidHost.Invoke(() => ((ViewPager)AndroidHost.FindView("pager")).CurrentItem = 2);
            Assert.Equal("3 из 3", full.Title);
            Assert.Contains("/img/101/gallery3.png", Icon("imageView"));
        }

        [Fact]
        public void TheVideoIsCuedFromItsUrlAndBackLeavesFullScreenFirst()
        {
            Open(0);
            YouTubePlayer player = null;
            // The player is captured inside the wait once it has cued the id from the video
            // block's URL.
            Until(() => (player = Details.HeaderViewHolder?.VideoPlayer as YouTubePlayer)?.CuedVideoId == "aqz-KE-bpKQ", "the video");
            AndroidHost.TapText("YouTube video aqz-KE-bpKQ");
            Assert.True(player.Fullscreen && Details.IsVideoFullScreen);
            // The first Back only leaves full screen; the second leaves the details screen.
            AndroidHost.Back();
            Assert.False(player.Fullscreen || Details.IsVideoFullScreen);
            AndroidHost.Back();
            Until(() => AndroidHost.ForegroundActivity is MainActivity, "the list");
        }

        [Fact]
        public void VotesNeedASignInThenReachTheServerAndMoveTheCounts()
        {
            // Idea 107; signed out, the like opens the sign-up prompt and changes no count.
            Open(6);
            string likes = Text("tvLike"), dislikes = Text("tvDislike");
            AndroidHost.Tap("llLikeContainer");
            Until(() => Shown("tvSignUpTitle"), "the sign-up prompt");
            AndroidHost.Back();
            Assert.Equal(likes, Text("tvLike"));
            SignIn();
            AndroidHost.Tap("llLikeContainer");
            Until(() => Text("tvLike") == (int.Parse(likes) + 1).ToString(), "the like");
            // A dislike after the like moves the vote: dislikes rise by one and likes return to
            // their first value.
            AndroidHost.Tap("llDislikeContainer");
            Until(() => Text("tvDislike") == (int.Parse(dislikes) + 1).ToString() && Text("tvLike") == likes, "the dislike");
            AndroidHost.Back();
            // Reopened from the open list, the counts and the brown dislike icon come back from
            // the server.
            Open(6, false);
            Assert.Equal((int.Parse(dislikes) + 1).ToString(), Text("tvDislike"));
            Assert.True(Icon("ivDislike").Contains("brown"), AndroidHost.Screen());
            AndroidHost.Online = false;
            // Offline, the vote fails with a message and the dislike count stays.
            AndroidHost.Tap("llLikeContainer");
            Until(() => AndroidHost.LastMessage == "Войдите, чтобы голосовать", "the failed vote");
            Assert.Equal((int.Parse(dislikes) + 1).ToString(), Text("tvDislike"));
            AndroidHost.Online = true;
        }

        [Fact]
        public void BookmarksAreKeptLocallySignedOutOnTheServerSignedInAndAFailureFlipsBack()
        {
            // Idea 109; signed out, the bookmark goes to the local table.
            Open(8);
            AndroidHost.Tap("fab");
            Until(() => AndroidHost.LastMessage == "Идея добавлена в избранное" && Icon("fab") == "[ic_idea_in_favorite]", "the bookmark");
            Assert.Contains(109, new Cytalio.Models.Db.BookmarksDB().GetIds());
            AndroidHost.Invoke(() => ((AppBarLayout)AndroidHost.FindView("appbar")).ScrollTo(-300));
            // The toolbar icon removes the same bookmark from the local table.
            AndroidHost.Tap("favorite_icon_toolbar");
            Until(() => AndroidHost.LastMessage == "Идея удалена из избранного" && Icon("favorite_icon_toolbar") == "[ic_idea_add_in_favorite]", "the removal");
            Assert.DoesNotContain(109, new Cytalio.Models.Db.BookmarksDB().GetIds());

            SignIn();
            AndroidHost.Tap("fab");
            // Signed in, the fab toggles the bookmark on the server and the screen stays on its
            // content page.
            Until(() => Icon("fab") == "[ic_idea_in_favorite]" && Panel == 0, "the server bookmark");
            AndroidHost.Back();
            Open(8, false);
            Assert.Equal("[ic_idea_in_favorite]", Icon("fab"));
            AndroidHost.Online = false;
            // Offline, the failed toggle shows the error panel and leaves the icon as it was.
            AndroidHost.Tap("fab");
            Until(() => AndroidHost.LastMessage == "Не удалось выполнить действие" && Shown("updateLoad"), "the failure");
            AndroidHost.Online = true;
            Assert.Equal("[ic_idea_in_favorite]", Icon("fab"));
            AndroidHost.Tap("updateLoad");
            Until(() => Panel == 0, "the reload");
            // The last tap removes the server bookmark again, leaving the account as it started.
            AndroidHost.Tap("fab");
            Until(() => Icon("fab") == "[ic_idea_add_in_favorite]" && Panel == 0, "the server removal");
        }

        [Fact]
        public void ShareSendsTheTitleLinkAndPictureThroughAChooser()
        {
            Open(0);
            AndroidHost.Tap("image_share");
            // The share sends a chooser whose EXTRA_INTENT holds a SEND intent, with the title and
            // link as text and the picture as a content URI from the app's provider.
            Until(() => AndroidHost.SentIntents.LastOrDefault()?.Action == Intent.ActionChooser, "the chooser");
            var send = (Intent)AndroidHost.SentIntents.Last().Extras.Get(Intent.ExtraIntent);
            Assert.Equal(Intent.ActionSend, send.Action);
            Assert.Contains("Кофейня на колёсах", send.GetStringExtra(Intent.ExtraText));
            Assert.Contains("https://www.ideas-portal.example/cytalio/101-idea", send.GetStringExtra(Intent.ExtraText));
            Assert.StartsWith("content://ru.alnovio.cytalio.provider/", send.Extras.Get(Intent.ExtraStream).ToString());
        }
    }
}
