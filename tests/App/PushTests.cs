using System.Collections.Generic;
using System.Linq;
using Android.App;
using Cytalio.Droid.Activities;
using Cytalio.Models.Api;
using Cytalio.StandIn.Server;
using Firebase.Iid;
using Firebase.Messaging;
using Xunit;

namespace Cytalio.Tests.App
{
    public class PushTests : AppTest
    {
        /// <summary>
        /// Builds the data payload of a new-idea message, carrying the idea id, the notification
        /// title and the idea's name as body.
        /// </summary>
        static Dictionary<string, string> NewIdea(int id, string name) => new Dictionary<string, string>
            { ["message-type"] = "new-bizidea", ["bizidea-id"] = id.ToString(), ["message-title"] = "Новая идея", ["message-body"] = name };

        /// <summary>
        /// Waits for the details screen showing that idea's title.
        /// </summary>
        static void UntilIdeaShown(string title) =>
            Until(() => AndroidHost.ForegroundActivity is IdeaDetailsActivity2 && Text("ideaTitle") == title, title);

        // savepush with these tokens since the mark, then a new mark.
        static int UntilSaved(int mark, string user, string push)
        {
            // The list is copied before the entries before the mark are skipped, so only later
            // saves are searched.
            Until(() => ApiServerHost.Store.Pushes.ToList().Skip(mark).Contains((user, push, "android")), "savepush of " + push);
            // The current length becomes the next mark, e.g. mark 3 with two new saves returns 5.
            return ApiServerHost.Store.Pushes.Count;
        }

        [Fact]
        public void TokenIsSentAtStartAfterSignInAndOnRefresh()
        {
            int mark = ApiServerHost.Store.Pushes.Count;
            StartPastTour();
            // Before sign-in the token is saved with an empty user.
            mark = UntilSaved(mark, "", FirebaseInstanceId.Instance.Token);
            StartAgain();
            Until(() => Text("cat_title", 1) == "Производство", "the categories");
            // A plain restart with an unchanged token must not save again.
            Assert.Equal(mark, ApiServerHost.Store.Pushes.Count);
            SignIn();
            // Signing in sends the same token again, now with the user's token.
            mark = UntilSaved(mark, CurrentUser.Token, FirebaseInstanceId.Instance.Token);
            var old = FirebaseInstanceId.Instance.Token;
            FirebaseInstanceIdService.RefreshToken();
            // A refresh must yield a different token, which is then saved and kept in the "user"
            // preferences under user_pushtoken.
            Assert.NotEqual(old, FirebaseInstanceId.Instance.Token);
            UntilSaved(mark, CurrentUser.Token, FirebaseInstanceId.Instance.Token);
            Assert.Equal(FirebaseInstanceId.Instance.Token, AndroidHost.Application.GetSharedPreferences("user", 0).GetString("user_pushtoken", null));
        }

        [Fact]
        public void MessageNotificationOpensTheIdeaOrElseTheSplash()
        {
            StartPastTour();
            FirebaseMessagingService.Deliver(new RemoteMessage(NewIdea(302, "Выгул собак")));
            FirebaseMessagingService.Deliver(new RemoteMessage(NewIdea(301, "Химчистка обуви")));
            // Two deliveries leave a single notification showing the later idea, so the second
            // replaces the first.
            var posted = AndroidHost.Notifications.Single().Notification;
            Assert.Equal(("Новая идея", "Химчистка обуви"), (posted.Title, posted.Text));
            Assert.True(AndroidHost.TapNotification());
            UntilIdeaShown("Химчистка обуви");
            // A "news" message carries no idea, so its tap leads through the splash to
            // MainActivity with its "data" extra.
            FirebaseMessagingService.Deliver(new RemoteMessage(new Dictionary<string, string> { ["message-type"] = "news" }));
            Assert.True(AndroidHost.TapNotification());
            Until(() => AndroidHost.ForegroundActivity is MainActivity m && m.Intent.Extras?.GetString("data") != null, "the splash, then the categories");
        }

        [Fact]
        public void TrayTapInBackgroundGoesThroughTheSplashToTheIdea()
        {
            StartPastTour();
            // Two presses of Back close the app, as the exit hint requires.
            AndroidHost.Back();
            AndroidHost.Back();
            Until(() => AndroidHost.ForegroundActivity == null, "the app in the background");
            // This message also carries a notification title and body, the form a tray tap
            // delivers while the app is in the background.
            FirebaseMessagingService.Deliver(new RemoteMessage(NewIdea(302, "Выгул собак"), "Новая идея", "Выгул собак"));
            Assert.True(AndroidHost.TapNotification());
            UntilIdeaShown("Выгул собак");
            // Only the details screen is left, with no main screen under it.
            Assert.Equal(new[] { typeof(IdeaDetailsActivity2) }, AndroidHost.Activities.Select(a => a.GetType()));
        }

        [Fact]
        public void LinkOpensTheIdeaAndLinkWithoutIdTheSplash()
        {
            StartPastTour();
            var main = AndroidHost.ForegroundActivity;
            // A link ending in the idea's id and slug opens that idea directly.
            AndroidHost.OpenUrl("https://www.ideas-portal.example/cytalio/401-onlain-shkola");
            UntilIdeaShown("Онлайн-школа");
            AndroidHost.OpenUrl("https://www.ideas-portal.example/cytalio/");
            // A link without an id starts a new MainActivity, different from the first one.
            Until(() => AndroidHost.ForegroundActivity is MainActivity m && m != main, "the splash, then the categories");
        }
    }
}
