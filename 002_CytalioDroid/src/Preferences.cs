/*
 * Single shared holder for two app settings read from the default shared preferences: whether
 * new-idea push notifications are on, and whether the app is starting for the first time. Setting
 * the notification flag also subscribes to or unsubscribes from a Firebase Messaging topic.
 * FirstLaunched writes both flags back.
 */
using System;
using Android.Content;
using Android.Support.V7.Preferences;
using Firebase.Messaging;

namespace Cytalio.Droid
{
    class Preferences
    {
        static Preferences instance = new Preferences();

        private Preferences(){}

        public static Preferences Instance
        {
            get { return instance; }
        }

        private bool notifyNewIdea;
        public bool NotifyNewIdea
        {
            get { return notifyNewIdea; }
            set
            {
                notifyNewIdea = value;
                // Every assignment repeats the topic call for the chosen value, including the one
                // LoadPrefs makes at startup.
                if (value)
                {
                    FirebaseMessaging.Instance.SubscribeToTopic("new-bizidea");
                }
                else
                {
                    FirebaseMessaging.Instance.UnsubscribeFromTopic("new-bizidea");
                }
            }
        }

        private bool appFirstLaunch;
        public bool AppFirstLaunch
        {
            get { return appFirstLaunch; }
            set
            {
                // Only true is stored; assigning false leaves the field unchanged, so the flag is
                // cleared through FirstLaunched.
                if (value)
                {
                    appFirstLaunch = value;
                }
            }
        }

        public IntPtr Handle
        {
            get;
        }

        public void LoadPrefs(Context ctx)
        {            
            var prefsManager = PreferenceManager.GetDefaultSharedPreferences(ctx);
            // Both keys default to true when they are absent, e.g. on a fresh install.
            NotifyNewIdea = prefsManager.GetBoolean("notifyNewIdea", true);
            AppFirstLaunch = prefsManager.GetBoolean("appFirstLaunch", true);
        }

        public void FirstLaunched(Context ctx)
        {
            appFirstLaunch = false;
            var prefsManager = PreferenceManager.GetDefaultSharedPreferences(ctx);
            var editor = prefsManager.Edit();
            editor.PutBoolean("appFirstLaunch", false);
            editor.PutBoolean("notifyNewIdea", true);
            editor.Apply();
        }

        public void Dispose()
        {            
        }       
    }
}
