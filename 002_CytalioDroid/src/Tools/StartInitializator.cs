using Android.App;
using Cytalio.Droid.Firebase;

namespace Cytalio.Droid.Tools
{
    /// <summary>
    /// The start-up hook the splash runs first: checks Play services and creates the notification
    /// channel.
    /// </summary>
    public static class StartInitializator
    {
        public static void Start(Activity activity)
        {
            FCM.Initialize(activity);
        }
    }
}
