/*
 * Settings screen built from the preference XML resource, with four action entries. On attach it
 * sets the title and gets the default shared preferences. While resumed, it listens for changes
 * and copies the new-idea notification switch into Preferences.Instance. Click handlers for rate,
 * report, share and privacy are added in OnActivityCreated and removed in OnDestroy. One handler
 * switches on the preference key to open the store page, prefill a support email with device
 * details, share the app, or open the privacy site.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Preferences;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using Cytalio.Droid.Tools;
using Cytalio.Droid.Views;
using De.Cketti.Mailto;
using V7App = Android.Support.V7.App;


namespace Cytalio.Droid.Fragments
{
    public class PreferencesFragment : PreferenceFragmentCompat, IBaseView,
        ISharedPreferencesOnSharedPreferenceChangeListener
    {
        public string Title { get; set; }
        private Context ctx;
        private ISharedPreferences sp;
        private View view;


        /// <summary>
        /// ctx and sp are set here and used by every later callback, so nothing may run before
        /// attach.
        /// </summary>
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            Title = Activity.GetString(Resource.String.settings);
            ctx = context;
            sp = PreferenceManager.GetDefaultSharedPreferences(ctx);
        }

        public override void OnResume()
        {
            base.OnResume();
            // The listener is registered only between OnResume and OnPause, so changes made while
            // paused are not mirrored.
            sp.RegisterOnSharedPreferenceChangeListener(this);
            
            // The divider is reapplied on every resume, with a height of 3 pixels.
            SetDivider(Resources.GetDrawable(Resource.Drawable.connectcolor));
            SetDividerHeight(3);
        }

        public override void OnPause()
        {
            sp.UnregisterOnSharedPreferenceChangeListener(this);
            base.OnPause();
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            // The lookups use keys from string resources, while OnPreferenceClick matches literal
            // keys. The two must stay equal for a click to be handled.
            FindPreference(GetString(Resource.String.rate)).PreferenceClick += OnPreferenceClick;
            FindPreference(GetString(Resource.String.report)).PreferenceClick += OnPreferenceClick;
            FindPreference(GetString(Resource.String.share)).PreferenceClick += OnPreferenceClick;
            FindPreference(GetString(Resource.String.privacy)).PreferenceClick += OnPreferenceClick;

        }

        public override void OnDestroy()
        {
            // Removes the same handlers that were added in OnActivityCreated, found by the same
            // keys.
            FindPreference(GetString(Resource.String.rate)).PreferenceClick -= OnPreferenceClick;
            FindPreference(GetString(Resource.String.report)).PreferenceClick -= OnPreferenceClick;
            FindPreference(GetString(Resource.String.share)).PreferenceClick -= OnPreferenceClick;
            FindPreference(GetString(Resource.String.privacy)).PreferenceClick -= OnPreferenceClick;

            base.OnDestroy();
        }

        public override void OnCreatePreferences(Bundle savedInstanceState, string rootKey)
        {
            SetPreferencesFromResource(Resource.Xml.preference, rootKey);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base class builds the list view, and only its background colour is changed here.
            view = base.OnCreateView(inflater, container, savedInstanceState);
            view.SetBackgroundColor(Activity.Resources.GetColor(Resource.Color.colorBackgroundApp));
            return view;
        }

        void OnPreferenceClick(object sender, EventArgs args)
        {
            Preference preference = (Preference)sender;
            switch (preference.Key)
            {
                case "rate":
                    goMarket();
                    break;
                case "report":
                    emailTo(GetString(Resource.String.role_mail_support_text), GetString(Resource.String.subject));
                    break;
                case "share":
                    Utils.shareApp(ctx);
                    break;
                case "privacy":
                    GoToSite(GetString(Resource.String.privacy_site));
                    break;
            }
        }


        private void GoToSite(string url)
        {
            Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
            // The link opens only if some app can handle it; otherwise the click does nothing.
            if (intent.ResolveActivity(Activity.PackageManager) != null)
            {
                StartActivity(intent);
            }
        }

        private void goMarket()
        {
            try
            {
                // Tries the store app's market: link first. If no app takes it, falls back to the
                // store web page for the same package name.
                StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + ctx.ApplicationContext.PackageName)));
            }
            catch (ActivityNotFoundException)
            {
                StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("http://play.google.com/store/apps/details?id=" + ctx.ApplicationContext.PackageName)));
            }
        }
        private void emailTo(string email, string subject)
        {
            // The version name and code for the email body come from this app's package info.
            var pInfo = Context.PackageManager.GetPackageInfo(Context.PackageName, 0);
            // The body lists the device manufacturer, brand and model, the OS SDK level, and the
            // app name with its version name and code.
            var body = "\r\nТехническая информация:\r\n" +
                       "Устройство: " + Android.OS.Build.Manufacturer + " " + Android.OS.Build.Brand + " " + Android.OS.Build.Model + ";\r\n" +
                       string.Format("Версия ОС: {0}/{1};\r\n ", Android.OS.Build.VERSION.SdkInt, Android.OS.Build.VERSION.Sdk) +
                       string.Format("Приложение: {0} {1}/{2}; ", GetString(Resource.String.app_name), pInfo.VersionName, pInfo.VersionCode);
            // Start returns false when no email app takes the request, and the toast reports that
            // case.
            if (!(EmailIntentBuilder.From(Context)
                      .To(email)
                      .Subject(subject)
                      .Body(body)
                      .Start()))
            {
                Toast.MakeText(Activity, GetString(Resource.String.error_send_email), ToastLength.Long).Show();
            }
        }

        public void OnSharedPreferenceChanged(ISharedPreferences sharedPreferences, string key)
        {
            // Only the new-idea notification key is mirrored, defaulting to true when it is
            // missing. Other keys are ignored.
            if (key.Equals(ctx.GetString(Resource.String.key_notify_ideas)))
                Preferences.Instance.NotifyNewIdea = sharedPreferences.GetBoolean(key, true);
        }

    }
}
