using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Widget;
using Xunit;

namespace Cytalio.Tests.App
{
    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }

    /// <summary>
    /// Starts the local API server once, in this process, as the launcher does; the app's state is
    /// static, so every app test runs in the one "app" collection.
    /// </summary>
    public class AppFixture : IDisposable
    {
        readonly IDisposable server;

        public AppFixture()
        {
            Environment.SetEnvironmentVariable("CYTALIO_DATA", Path.Combine(Path.GetTempPath(), "cytalio-tests-" + Guid.NewGuid().ToString("N")));
            server = Launcher.Program.StartServer();
            AndroidHost.AnimationScale = 0;
        }

        public void Dispose()
        {
            AndroidHost.Stop();
            server?.Dispose();
        }
    }

    [Collection("app")]
    public abstract class AppTest
    {
        /// <summary>
        /// The first start of a new install: no preferences stored yet.
        /// </summary>
        protected static void StartFresh()
        {
            AndroidHost.Stop();
            var prefs = Path.Combine(AndroidHost.DataDir, "prefs");
            if (Directory.Exists(prefs))
                Directory.Delete(prefs, true);
            StartAgain();
        }

        protected static void StartAgain()
        {
            AndroidHost.Stop();
            AndroidHost.Start(typeof(Cytalio.Droid.App).Assembly);
        }

        /// <summary>
        /// A normal start: the tour was seen on an earlier start, and the categories have loaded.
        /// </summary>
        protected static void StartPastTour()
        {
            StartFresh();
            Until(() => AndroidHost.ForegroundActivity is Cytalio.Droid.Activities.WelcomeScreenActivity, "the tour");
            StartAgain();
            Until(() => Text("cat_title", 1) == "Производство", "the categories");
        }

        /// <summary>
        /// Signs in with the seed user through the app's sign-in dialog, on the foreground activity.
        /// </summary>
        protected static void SignIn(string email = "user@example.com", string password = "secret")
        {
            AndroidHost.Invoke(() => Cytalio.Droid.Fragments.SignInFragmentDialog.CreateDialog(null)
                .Show(((Android.Support.V4.App.FragmentActivity)AndroidHost.ForegroundActivity).SupportFragmentManager, "dialog"));
            Until(() => Shown("etEmail"), "the sign-in dialog");
            AndroidHost.Type("etEmail", email);
            AndroidHost.Type("etPass", password);
            AndroidHost.Tap("btnSignIn");
            Until(() => Models.Api.CurrentUser.UserActive && AndroidHost.ForegroundDialog == null, "the sign-in");
        }

        protected static void Until(Func<bool> condition, string what)
        {
            Assert.True(AndroidHost.WaitUntil(condition, 15000), "waited for " + what + "\n" + AndroidHost.Screen()
                + string.Join("\n", AndroidHost.Errors));
        }

        protected static string Text(string id, int index = 0) =>
            AndroidHost.Invoke(() => (AndroidHost.FindViews(id).ElementAtOrDefault(index) as TextView)?.Text);

        protected static bool Shown(string id) => AndroidHost.Invoke(() => AndroidHost.FindView(id)?.IsShown ?? false);

        protected static bool OnScreen(string text) => AndroidHost.Screen().Contains(text);
    }
}
