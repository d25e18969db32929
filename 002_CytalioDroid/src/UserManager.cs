/*
 * Static helpers around the signed-in user held in CurrentUser. Two of them show a sign-up dialog.
 * The others persist CurrentUser's name, photo, token and push token in the private "user"
 * preferences file, restore them, or clear them. LoadUser also sends a changed Firebase push token
 * to the server and, when a session token exists, requests the user's info.
 */
using System;
using Android.App;
using Android.Content;
using Cytalio.Models.Api;
using Android.Support.V4.App;
using SQLite;
using Cytalio.Models;
using Firebase.Iid;
using Firebase.Crash;
using static Cytalio.Droid.Tools.Db;

namespace Cytalio.Droid
{
    class UserManager
    {
        public static void NotLogined(FragmentActivity activity)
        {
            var dialog = new Fragments.SignUpFragmentDialog();
            dialog.Show(activity.SupportFragmentManager, "dialog");
        }

        public static void NotAccessed(FragmentActivity activity)
        {
            // Same dialog as NotLogined, but built with the loginDontEnough string and a null
            // second argument.
            var dialog = Fragments.SignUpFragmentDialog.CreateDialog(activity.GetString(Resource.String.loginDontEnough), null);
            dialog.Show(activity.SupportFragmentManager, "dialog");
        }

        public static void SaveUser(Context ctx)
        {
            var editor = ctx.GetSharedPreferences("user", FileCreationMode.Private).Edit();
            editor.PutString("user_name", CurrentUser.Name);
            editor.PutString("user_photo", CurrentUser.Photo);
            editor.PutString("user_token", CurrentUser.Token);
            editor.PutString("user_pushtoken", CurrentUser.PushToken);            
            editor.Apply();
        }

        public static void LoadUser(Context ctx)
        {
            try
            {                
                var prefs = ctx.GetSharedPreferences("user", FileCreationMode.Private);
                CurrentUser.Name = prefs.GetString("user_name", null);
                CurrentUser.Photo = prefs.GetString("user_photo", null);
                CurrentUser.Token = prefs.GetString("user_token", null);
                CurrentUser.PushToken = prefs.GetString("user_pushtoken", null);
                var refreshedToken = FirebaseInstanceId.Instance.Token;
                // The token is sent only when Firebase has one and it differs from the stored
                // value. For example, a stored null with a current token sends it, while an equal
                // token sends nothing.
                if (refreshedToken != null && (CurrentUser.PushToken == null || !CurrentUser.PushToken.Equals(refreshedToken)))
                {
                    Firebase.FCM.SendTokenToServer(ctx, refreshedToken);
                }

                if (CurrentUser.Token != null)
                {
                    // The context is cast to the data source interface, so the caller's context
                    // must implement it; otherwise the cast throws and the catch below reports it.
                    new User().GetInfo((Cytalio.Interfaces.IApiModelDataSource)ctx);
                }
            }
            catch(Exception e)
            {
                FirebaseCrash.Report(new Exception($"LoadUser: {e.Message}"));
            }

        }

        public static void ClearUser(Context ctx)
        {
            CurrentUser.Clear();
            // Saving after Clear overwrites the stored values with whatever Clear left in
            // CurrentUser.
            SaveUser(ctx);
        }
    }
}
