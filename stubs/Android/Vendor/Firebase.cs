// Stand-in for Firebase (Firebase.*: FirebaseApp, Iid, Messaging, Crash, Analytics): nothing is sent. One instance token
// per install and the subscribed topics are kept in <DataDir>/firebase.txt; crash reports and analytics events are kept
// in lists; a push is delivered with FirebaseMessagingService.Deliver(new RemoteMessage(data)), a new token given with
// FirebaseInstanceIdService.RefreshToken().
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;

namespace Firebase
{
    public class FirebaseApp : Java.Lang.Object
    {
        public static FirebaseApp Instance { get; private set; }
        public static FirebaseApp InitializeApp(Context context) => Instance ?? (Instance = new FirebaseApp());
    }

    // The install's token and topics: line 1 the token, then one topic a line.
    static class FirebaseStore
    {
        static readonly object gate = new object();
        static string loadedFrom, token;
        static readonly SortedSet<string> topics = new SortedSet<string>(StringComparer.Ordinal);

        static string File => Path.Combine(AndroidHost.DataDir, "firebase.txt");

        static void Load()
        {
            if (loadedFrom == File) return;
            loadedFrom = File;
            topics.Clear();
            var lines = System.IO.File.Exists(File) ? System.IO.File.ReadAllLines(File) : new string[0];
            token = lines.FirstOrDefault(l => l.Length > 0);
            foreach (var t in lines.Skip(1).Where(l => l.Length > 0)) topics.Add(t);
            if (token == null) NewToken();
        }

        public static void NewToken() { lock (gate) { Load(); token = Guid.NewGuid().ToString("N") + ":APA91b" + Guid.NewGuid().ToString("N"); Save(); } }

        static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(File));
            System.IO.File.WriteAllLines(File, new[] { token }.Concat(topics));
        }

        public static string Token { get { lock (gate) { Load(); return token; } } }
        public static string[] Topics { get { lock (gate) { Load(); return topics.ToArray(); } } }
        public static void Topic(string topic, bool subscribe)
        {
            lock (gate) { Load(); if (subscribe ? topics.Add(topic) : topics.Remove(topic)) Save(); }
        }
    }

    // The app's [Service] for a Firebase event: made by the host and called on a background thread, as from FCM; returns when handled.
    static class AppService
    {
        public static void Call<T>(Action<T> call) where T : Service
        {
            var type = AndroidHost.TypesOf(AndroidHost.AppAssembly).FirstOrDefault(t => t.IsSubclassOf(typeof(T)) && !t.IsAbstract)
                ?? throw new InvalidOperationException("the app has no " + typeof(T).Name);
            var service = (T)AndroidHost.CreateService(type);
            System.Threading.Tasks.Task.Run(() => call(service)).Wait();
        }
    }
}

namespace Firebase.Iid
{
    public class FirebaseInstanceId : Java.Lang.Object
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();
        public string Token => FirebaseStore.Token;
    }

    public class FirebaseInstanceIdService : Service
    {
        public virtual void OnTokenRefresh() { }

        // FCM issuing the install a new token: the app's service is told.
        public static void RefreshToken()
        {
            FirebaseStore.NewToken();
            AppService.Call<FirebaseInstanceIdService>(s => s.OnTokenRefresh());
        }
    }
}

namespace Firebase.Messaging
{
    public class FirebaseMessaging : Java.Lang.Object
    {
        public static FirebaseMessaging Instance { get; } = new FirebaseMessaging();
        public void SubscribeToTopic(string topic) => FirebaseStore.Topic(topic, true);
        public void UnsubscribeFromTopic(string topic) => FirebaseStore.Topic(topic, false);
        public IReadOnlyCollection<string> Topics => FirebaseStore.Topics;
    }

    public class FirebaseMessagingService : Service
    {
        static int trayRequests;    // each tray notification gets its own pending intent

        public virtual void OnMessageReceived(RemoteMessage message) { }

        // The host receiving a push: the app's FirebaseMessagingService gets it. With no activity shown (the app in the background), a message
        // with a notification part goes to the tray instead; its tap starts the launcher activity with the data as extras.
        public static void Deliver(RemoteMessage message)
        {
            var n = message.GetNotification();
            if (n == null || AndroidHost.ForegroundActivity != null) { AppService.Call<FirebaseMessagingService>(s => s.OnMessageReceived(message)); return; }
            var extras = new Bundle();
            foreach (var kv in message.Data) extras.PutString(kv.Key, kv.Value);
            var intent = new Intent(Intent.ActionMain) { ComponentType = AndroidHost.LauncherActivity }.AddCategory(Intent.CategoryLauncher).PutExtras(extras);
            var tray = new Android.App.Notification { Title = n.Title, Text = n.Body, AutoCancel = true, ContentIntent = PendingIntent.GetActivity(Application.Context, System.Threading.Interlocked.Increment(ref trayRequests), intent, PendingIntentFlags.OneShot) };
            lock (AndroidHost.Notifications) AndroidHost.Notifications.Add(new AndroidHost.PostedNotification(-1, tray));
        }
    }

    public class RemoteMessage : Java.Lang.Object
    {
        readonly Notification notification;

        public RemoteMessage(IDictionary<string, string> data, string title = null, string body = null)
        {
            Data = new Dictionary<string, string>(data ?? new Dictionary<string, string>());
            if (title != null || body != null) notification = new Notification(title, body);
        }

        public IDictionary<string, string> Data { get; }
        public Notification GetNotification() => notification;

        public class Notification : Java.Lang.Object
        {
            internal Notification(string title, string body) { Title = title; Body = body; }
            public string Title { get; }
            public string Body { get; }
        }
    }
}

namespace Firebase.Crash
{
    public static class FirebaseCrash
    {
        public static readonly List<Exception> Reports = new List<Exception>();
        public static void Report(Exception exception) { lock (Reports) Reports.Add(exception); }
    }
}

namespace Firebase.Analytics
{
    public class FirebaseAnalytics : Java.Lang.Object
    {
        public static readonly List<KeyValuePair<string, Bundle>> Events = new List<KeyValuePair<string, Bundle>>();

        public static FirebaseAnalytics GetInstance(Context context) => new FirebaseAnalytics();

        public void LogEvent(string name, Bundle parameters) { lock (Events) Events.Add(new KeyValuePair<string, Bundle>(name, parameters)); }

        public static class Param
        {
            public const string ItemId = "item_id";
            public const string ItemName = "item_name";
            public const string ContentType = "content_type";
        }
    }
}
