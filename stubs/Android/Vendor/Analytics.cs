// Stand-in for Microsoft.AppCenter (+Crashes, Analytics), Yandex AppMetrica for Android, Facebook app events and the
// de.cketti.mailto EmailIntentBuilder: reports and events are kept in lists, nothing is sent.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static string AppSecret { get; private set; }
        public static Type[] Services { get; private set; } = new Type[0];
        /// <summary>
        /// Only records the secret and services, whereas the real AppCenter.Start configures and
        /// starts each service, which then sends data.
        /// </summary>
        public static void Start(string appSecret, params Type[] services) { AppSecret = appSecret; Services = services; }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static readonly List<Exception> Errors = new List<Exception>();
        /// <summary>
        /// Keeps the exception and drops the properties, whereas the real Crashes.TrackError sends
        /// both as an error report.
        /// </summary>
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null) { lock (Errors) Errors.Add(exception); }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static readonly List<string> Events = new List<string>();
        /// <summary>
        /// Keeps only the name and drops the properties, where the real Analytics.TrackEvent sends
        /// them with the event.
        /// </summary>
        public static void TrackEvent(string name, IDictionary<string, string> properties = null) { lock (Events) Events.Add(name); }
    }
}

namespace YandexMetricaAndroid
{
    public static class YandexMetricaImplementation
    {
        public static YandexMetricaPCL.YandexMetricaConfig Config { get; private set; }
        public static void Activate(Context context, YandexMetricaPCL.YandexMetricaConfig config, Application application) => Config = config;
    }
}

namespace Xamarin.Facebook.AppEvents
{
    public class AppEventsLogger : Java.Lang.Object
    {
        public static readonly List<(string Name, double ValueToSum, Bundle Parameters)> Events = new List<(string, double, Bundle)>();

        public static AppEventsLogger NewLogger(Context context) => new AppEventsLogger();

        public void LogEvent(string eventName) => LogEvent(eventName, 0, null);
        public void LogEvent(string eventName, Bundle parameters) => LogEvent(eventName, 0, parameters);
        /// <summary>
        /// Appends to the static list, whereas the real logger sends the event to Facebook.
        /// </summary>
        public void LogEvent(string eventName, double valueToSum, Bundle parameters) { lock (Events) Events.Add((eventName, valueToSum, parameters)); }
    }
}

namespace De.Cketti.Mailto
{
    // Start() hands a mailto: SENDTO intent to the host as one for another app; false when no mail app would take it.
    public class EmailIntentBuilder
    {
        // The device has a mail app (a test may switch it off).
        public static bool MailAppAvailable { get; set; } = true;

        readonly Context context;
        readonly List<string> to = new List<string>(), cc = new List<string>(), bcc = new List<string>();
        string subject, body;

        EmailIntentBuilder(Context context) { this.context = context; }

        public static EmailIntentBuilder From(Context context) => new EmailIntentBuilder(context);

        public EmailIntentBuilder To(string to) { this.to.Add(to); return this; }
        public EmailIntentBuilder Cc(string cc) { this.cc.Add(cc); return this; }
        public EmailIntentBuilder Bcc(string bcc) { this.bcc.Add(bcc); return this; }
        public EmailIntentBuilder Subject(string subject) { this.subject = subject; return this; }
        public EmailIntentBuilder Body(string body) { this.body = body; return this; }

        public Intent Build()
        {
            string E(string s) => Uri.EscapeDataString(s);
            var query = new List<string>();
            if (cc.Count > 0) query.Add("cc=" + string.Join(",", cc.Select(E)));
            if (bcc.Count > 0) query.Add("bcc=" + string.Join(",", bcc.Select(E)));
            if (subject != null) query.Add("subject=" + E(subject));
            if (body != null) query.Add("body=" + E(body.Replace("\r\n", "\n").Replace("\n", "\r\n")));
            var uri = "mailto:" + string.Join(",", to.Select(E)) + (query.Count > 0 ? "?" + string.Join("&", query) : "");
            return new Intent(Intent.ActionSendto, Android.Net.Uri.Parse(uri));
        }

        public bool Start()
        {
            if (!MailAppAvailable) return false;
            try { context.StartActivity(Build()); return true; }
            catch (ActivityNotFoundException) { return false; }
        }
    }
}
