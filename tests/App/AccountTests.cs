using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Support.Design.Widget;
using Android.Widget;
using Cytalio.Droid;
using Cytalio.Droid.Activities;
using Cytalio.Models.Api;
using Cytalio.Models.Db;
using Cytalio.StandIn.Server;
using Firebase.Iid;
using Xunit;

namespace Cytalio.Tests.App
{
    public class AccountTests : AppTest
    {
        /// <summary>
        /// Reads the stored session from the "user" preferences; a key that is not stored gives
        /// null, which the sign-out test relies on.
        /// </summary>
        static string Pref(string key) => AndroidHost.Application.GetSharedPreferences("user", FileCreationMode.Private).GetString(key, null);

        /// <summary>
        /// Only asks whether the view exists in the current tree, unlike Shown, which also needs it
        /// to be visible.
        /// </summary>
        static bool Has(string id) => AndroidHost.FindView(id) != null;

        /// <summary>
        /// Reads the field's error text on the UI thread; the view must be a TextInputLayout, and a
        /// missing one throws instead of giving null.
        /// </summary>
        static string Error(string id) => AndroidHost.Invoke(() => ((TextInputLayout)AndroidHost.FindView(id)).Error);

        // The drawer header's register link, as a new user starts.
        static void OpenSignUp()
        {
            // Tap reports whether it hit the view, so a missing register link, as when signed in,
            // fails here and not later in the wait.
            Assert.True(AndroidHost.Tap("nav_header_register"));
            Until(() => Shown("etSignUpEmail"), "the sign-up dialog");
        }

        static void OpenSignIn()
        {
            // The sign-in dialog is reached only through the sign-up dialog's link to it.
            OpenSignUp();
            AndroidHost.Tap("tvSignIn");
            Until(() => Shown("etEmail"), "the sign-in dialog");
        }

        [Fact]
        public void SignUpWithANewEmailSignsTheUserIn()
        {
            StartPastTour();
            OpenSignUp();
            // Eight hex digits of a new GUID give an address the server has not seen on any run,
            // so the sign-up registers instead of switching to sign-in; the local part is also the
            // name the header must show.
            var name = "new" + Guid.NewGuid().ToString("N").Substring(0, 8);
            AndroidHost.Type("etSignUpEmail", name + "@example.com");
            AndroidHost.Tap("btnSignIn");
            // Both the success message and the closed dialog are required before the user is read.
            Until(() => AndroidHost.LastMessage == "Вы зарегистрированы" && AndroidHost.ForegroundDialog == null, "the sign-up");
            Assert.Equal(name + "@example.com", CurrentUser.Email);
            Assert.Equal(name, Text("nav_header_name"));
        }

        [Fact]
        public void SignUpChecksTheEmailAndSendsAKnownOneToSignIn()
        {
            StartPastTour();
            OpenSignUp();
            // Validation runs on the tap itself, so its errors are asserted at once; an address
            // without a dotted domain counts as malformed, and no progress bar means no request
            // was started.
            AndroidHost.Tap("btnSignIn");
            Assert.Equal("Введите e-mail", Error("tilSignUpEmail"));
            AndroidHost.Type("etSignUpEmail", "user@example");
            AndroidHost.Tap("btnSignIn");
            Assert.Equal("Неверный e-mail", Error("tilSignUpEmail"));
            Assert.False(Shown("pbSignUp"));
            AndroidHost.Type("etSignUpEmail", "user@example.com");
            // An address the server already knows switches to the sign-in dialog with the address
            // carried over, and the user stays signed out.
            AndroidHost.Tap("btnSignIn");
            Until(() => Shown("etEmail"), "the sign-in dialog");
            Assert.Equal("Войдите с паролем из письма", Text("tvTitle"));
            Assert.Equal("user@example.com", Text("etEmail"));
            Assert.False(CurrentUser.UserActive);
        }

        [Fact]
        public void SignInStoresTheUserAndTheHeaderShowsIt()
        {
            StartPastTour();
            OpenSignIn();
            AndroidHost.Type("etEmail", "user@example.com");
            AndroidHost.Type("etPass", "wrong");
            AndroidHost.Tap("btnSignIn");
            // The wrong-password error comes back from the server, so unlike the local checks it
            // is awaited.
            Until(() => Error("tilPass") == "Неверный e-mail или пароль", "sign_in_failed");
            AndroidHost.Type("etPass", "secret");
            AndroidHost.Tap("btnSignIn");
            Until(() => AndroidHost.ForegroundDialog == null && AndroidHost.LastMessage == "Вы вошли в аккаунт", "the sign-in");
            // The token must match the one saved to the preferences, the user row must be the only
            // one in the local table, and the server must get the push registration keyed by this
            // token, the Firebase token and the platform.
            var token = CurrentUser.Token;
            Assert.Equal(token, Pref("user_token"));
            Assert.Equal("Иван Петров", ApiModel.Db.Entities<UserDB>().Single().Name);
            Until(() => ApiServerHost.Store.Pushes.ToList().Contains((token, FirebaseInstanceId.Instance.Token, "android")), "the push token");
            Assert.Equal("Иван Петров", Text("nav_header_name"));
            // The header photo is loaded from the user's image path, and the exit icon takes the
            // place of the register link.
            Assert.EndsWith("/img/u/1.png", AndroidHost.Invoke(() => ((ImageView)AndroidHost.FindView("nav_header_photo")).LoadedUrl));
            Assert.NotNull(AndroidHost.Invoke(() => ((ImageView)AndroidHost.FindView("exit_icon")).Drawable));
            Assert.False(Has("nav_header_register"));
        }

        [Fact]
        public void SignInChecksEachFieldAndItsLinksOpenTheBrowser()
        {
            StartPastTour();
            OpenSignIn();
            AndroidHost.Tap("btnSignIn");
            Assert.Equal("Введите e-mail", Error("tilEmail"));
            AndroidHost.Type("etEmail", "user@example");
            AndroidHost.Tap("btnSignIn");
            Assert.Equal("Неверный e-mail", Error("tilEmail"));
            AndroidHost.Type("etEmail", "user@example.com");
            AndroidHost.Tap("btnSignIn");
            Assert.Equal("Введите пароль", Error("tilPass"));
            Assert.False(Shown("pb"));
            AndroidHost.Tap("tvResetPassword");
            AndroidHost.Tap("tvAgreement");
            Assert.Equal(new[] { "https://www.ideas-portal.example/reset-password", "https://www.ideas-portal.example/agreement" },
                AndroidHost.SentIntents.Select(i => i.DataString));
        }

        [Fact]
        public void SecondStartRestoresTheSessionAndNotLoginEndsIt()
        {
            StartPastTour();
            SignIn();
            CurrentUser.Clear(); // a new process
            // StartAgain alone keeps the static user, so clearing it first makes the restart rely
            // only on what was saved.
            StartAgain();
            Until(() => CurrentUser.Email == "user@example.com", "the userinfo refresh");
            Until(() => Text("nav_header_name") == "Иван Петров", "the signed-in header");

            // Saving a token the server does not accept and restarting must end signed out on the
            // main screen, not in the restored header.
            CurrentUser.Token = "expired";
            AndroidHost.Invoke(() => UserManager.SaveUser(AndroidHost.Application));
            CurrentUser.Clear();
            StartAgain();
            Until(() => AndroidHost.ForegroundActivity is MainActivity && Has("nav_header_register"), "the signed-out header");
            Assert.False(CurrentUser.UserActive);
        }

        [Fact]
        public void SignOutClearsTheUserAndTheHeader()
        {
            StartPastTour();
            SignIn();
            AndroidHost.Tap("nav_header_exit");
            // Sign-out asks for confirmation first; android:button1 is the platform id of an
            // AlertDialog's positive button.
            Until(() => AndroidHost.ForegroundDialog is Android.Support.V7.App.AlertDialog, "the confirm dialog");
            AndroidHost.Tap("android:button1");
            Until(() => AndroidHost.LastMessage == "Вы вышли из аккаунта", "user_unlogined_text");
            Assert.False(CurrentUser.UserActive);
            // Signing out removes the token from the preferences, not just from the in-memory
            // user.
            Assert.Null(Pref("user_token"));
            Assert.True(Has("nav_header_register") && !Has("nav_header_exit"));
        }
    }
}
