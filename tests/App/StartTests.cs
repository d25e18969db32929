/*
 * Covers the ways the app starts. These are the first-launch tour, the splash that hands
 * categories to MainActivity in a "data" extra, an offline start with its retry panel, drawer
 * navigation with the two-press exit, and the rate dialog triggered by the saved launch count and
 * first-launch time.
 */
using Android.App;
using Android.Widget;
using Cytalio.Droid.Activities;
using Xunit;

namespace Cytalio.Tests.App
{
    public class StartTests : AppTest
    {
        [Fact]
        public void FirstLaunchTourLeadsToTheServersCategories()
        {
            // A fresh start has no saved state, so the tour appears.
            StartFresh();
            Until(() => AndroidHost.ForegroundActivity is WelcomeScreenActivity, "the tour");
            // Each tap of "button" moves the tour to the next dot, 2 through 5; one more tap after
            // dot 5 leaves the tour.
            for (int dot = 2; dot <= 5; dot++)
            {
                Assert.True(AndroidHost.Tap("button"));
                Until(() => AndroidHost.Invoke(() => ((RadioButton)AndroidHost.FindView("dot" + dot)).Checked), "dot " + dot);
            }
            AndroidHost.Tap("button");
            Until(() => AndroidHost.ForegroundActivity is MainActivity && Text("cat_title", 1) == "Производство", "the categories");
            Assert.Equal("Новые бизнес-идеи", Text("cat_title", 0));
        }

        [Fact]
        public void SecondStartGoesThroughTheSplash()
        {
            StartPastTour();
            var main = (MainActivity)AndroidHost.ForegroundActivity;
            // The splash passes the loaded categories as JSON in the "data" extra, so it holds a
            // category title.
            Assert.Contains("Торговля", main.Intent.Extras.GetString("data"));
            Assert.Equal("35", Text("itemcount", 0));
        }

        [Fact]
        public void OfflineStartShowsTheErrorPanelAndRetryLoads()
        {
            StartPastTour();
            AndroidHost.Online = false;
            StartAgain();
            // Set again after StartAgain, so the restarted app loads while offline.
            AndroidHost.Online = false;
            Until(() => AndroidHost.ForegroundActivity is MainActivity && Shown("buttonTryAgain"), "the error panel");
            AndroidHost.Online = true;
            AndroidHost.Tap("buttonTryAgain");
            Until(() => Text("cat_title", 1) == "Производство", "the categories after retry");
        }

        [Fact]
        public void DrawerReplacesTheContentAndBackNeedsTwoPresses()
        {
            StartPastTour();
            string[] titles = { "Рейтинг", "Избранное", "Настройки", "Категории" };
            // item % 4 maps items 1 to 3 onto themselves and 4 onto 0, so the loop ends back on
            // the categories; titles uses item - 1.
            for (int item = 1; item <= 4; item++)
            {
                AndroidHost.Tap("nav_text", item % 4);
                var title = titles[item - 1];
                Until(() => AndroidHost.Invoke(() => ((MainActivity)AndroidHost.ForegroundActivity).SupportActionBar.Title) == title, title);
            }
            AndroidHost.Back();
            // The first Back only shows the hint, and the main screen stays.
            Until(() => AndroidHost.LastMessage == "Нажмите «Назад» ещё раз для выхода", "the second-press hint");
            Assert.IsType<MainActivity>(AndroidHost.ForegroundActivity);
            AndroidHost.Back();
            Until(() => AndroidHost.ForegroundActivity == null, "the app to close");
        }

        [Fact]
        public void AppRaterAsksOnTheFifthLaunchAndOpensTheStore()
        {
            StartPastTour();
            // A launch count of 3 and a first launch four days ago set the rater up, so the next
            // start makes four launches and the one after makes five.
            AndroidHost.Invoke(() => AndroidHost.Application.GetSharedPreferences("apprater", Android.Content.FileCreationMode.Private).Edit()
                .PutInt("launch_count", 3).PutLong("date_firstlaunch", System.DateTimeOffset.UtcNow.AddDays(-4).ToUnixTimeMilliseconds()).Apply());
            StartAgain();
            Until(() => AndroidHost.ForegroundActivity is MainActivity, "the main screen");
            // The fourth launch shows no dialog.
            Assert.Null(AndroidHost.ForegroundDialog);
            StartAgain();
            Until(() => AndroidHost.ForegroundDialog != null, "the rate dialog");
            // button1 is the dialog's positive button, which opens the store page.
            AndroidHost.Tap("android:button1");
            Until(() => AndroidHost.SentIntents.Exists(i => i.DataString == "market://details?id=ru.alnovio.cytalio"), "the store page");
            StartAgain();
            Until(() => AndroidHost.ForegroundActivity is MainActivity, "the main screen");
            // After the user has rated, later launches do not ask again.
            Assert.Null(AndroidHost.ForegroundDialog);
        }
    }
}
