using System;
using Android.Content;
using Android.Support.V7.App;

namespace Cytalio.Droid.Tools
{
    /// <summary>
    /// Counts the launches of the main screen and, from the fifth launch and three days after the
    /// first, asks the user to rate the app. Rating opens the store page through Market; a refusal
    /// or a rating ends the asking, and "later" asks again at a later launch.
    /// </summary>
    public static class AppRater
    {
        const string PrefsName = "apprater";
        const int DaysUntilPrompt = 3;
        const int LaunchesUntilPrompt = 5;

        static readonly IMarket Market = new GooglePlayMarket();

        public static void app_launched(Context context)
        {
            var prefs = context.GetSharedPreferences(PrefsName, FileCreationMode.Private);
            if (prefs.GetBoolean("dontshowagain", false))
                return;
            var editor = prefs.Edit();
            int launchCount = prefs.GetInt("launch_count", 0) + 1;
            editor.PutInt("launch_count", launchCount);
            long firstLaunch = prefs.GetLong("date_firstlaunch", 0);
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            if (firstLaunch == 0)
            {
                firstLaunch = now;
                editor.PutLong("date_firstlaunch", firstLaunch);
            }
            editor.Apply();
            if (launchCount >= LaunchesUntilPrompt && now >= firstLaunch + DaysUntilPrompt * 24L * 60 * 60 * 1000)
                ShowRateDialog(context, prefs);
        }

        static void ShowRateDialog(Context context, ISharedPreferences prefs)
        {
            new AlertDialog.Builder(context, Resource.Style.AppCompatAlertDialogStyle)
                .SetMessage(Resource.String.rate_app_message)
                .SetPositiveButton(Resource.String.rate_app_yes, new RateClickListener(context, prefs, true))
                .SetNegativeButton(Resource.String.rate_app_never, new RateClickListener(context, prefs, false))
                .SetNeutralButton(Resource.String.rate_app_later, (IDialogInterfaceOnClickListener)null)
                .Show();
        }

        class RateClickListener : Java.Lang.Object, IDialogInterfaceOnClickListener
        {
            readonly Context context;
            readonly ISharedPreferences prefs;
            readonly bool rate;

            public RateClickListener(Context context, ISharedPreferences prefs, bool rate)
            {
                this.context = context;
                this.prefs = prefs;
                this.rate = rate;
            }

            public void OnClick(IDialogInterface dialog, int which)
            {
                prefs.Edit().PutBoolean("dontshowagain", true).Apply();
                if (rate)
                    context.StartActivity(new Intent(Intent.ActionView, Market.getMarketURI(context)));
            }
        }
    }

    /// <summary>
    /// The app's page in the Play store.
    /// </summary>
    public class GooglePlayMarket : IMarket
    {
        public Android.Net.Uri getMarketURI(Context context)
        {
            return Android.Net.Uri.Parse("market://details?id=" + context.PackageName);
        }
    }
}
