// Stand-in for Mono.Android's Android.App: Activity (lifecycle driven by AndroidHost), Application, Service, Dialog, the manifest attributes,
// notifications (kept in AndroidHost.Notifications), PendingIntent, ActivityManager.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public bool MainLauncher { get; set; }
        public bool ClearTaskOnLaunch { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ServiceAttribute : Attribute
    {
        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed partial class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string DataHost { get; set; }
        public string DataPath { get; set; }
        public string DataPathPrefix { get; set; }
        public string DataMimeType { get; set; }
    }

    public partial class Application : ContextWrapper
    {
        public Application() : base((Context)null) { }
        public Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        // The running application object (set by AndroidHost.Start).
        public static Context Context { get; internal set; }
        public override Context ApplicationContext => this;
        public virtual void OnCreate() { }
    }

    public partial class Service : ContextWrapper
    {
        public Service() : base((Context)null) { }
        protected Service(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Application Application => Application.Context as Application;
        public virtual void OnCreate() { }
        public virtual void OnDestroy() { }
        /// <summary>
        /// Binding gives null by default here, whereas Android's Service declares onBind abstract,
        /// so a subclass must supply it.
        /// </summary>
        public virtual IBinder OnBind(Intent intent) => null;
    }

    // Created, resumed, paused and finished by AndroidHost on the UI thread. Support classes override the virtual lifecycle and call base.
    public partial class Activity : ContextThemeWrapper
    {
        internal enum State { New, Created, Started, Resumed, Paused, Stopped, Destroyed }
        internal State LifecycleState;
        string title;

        public Activity() : base(null, 0) { }
        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal void Attach(Intent intent, Application app)
        {
            Intent = intent;
            BaseContext = app;
            Window = new Window(this);
            var label = ((ActivityAttribute)Attribute.GetCustomAttribute(GetType(), typeof(ActivityAttribute)))?.Label;
            title = label != null && label.StartsWith("@") && Android.Content.Res.ResourceTable.IdOfReference(label) is int id && id != 0 ? Resources.GetString(id) : label;
        }

        public Intent Intent { get; set; }
        public Window Window { get; private set; }
        public IWindowManager WindowManager => WindowManagerImpl.Instance;
        public Application Application => Application.Context as Application;
        public LayoutInflater LayoutInflater => LayoutInflater.From(this);
        public View CurrentFocus => Window?.CurrentFocus;
        public bool IsFinishing { get; private set; }
        public bool IsDestroyed => LifecycleState == State.Destroyed;
        public virtual string Title { get => title; set => title = value; }

        public virtual void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);
        public virtual void SetContentView(View view) => Window.SetContentView(view);
        public View FindViewById(int id) => Window.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)Window.FindViewById(id);

        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            AndroidHost.MainLooper.Enqueue(0, () => AndroidHost.FinishActivity(this));
        }

        public void RunOnUiThread(Action action) => AndroidHost.RunOnUiThread(action);
        /// <summary>
        /// Does nothing here, so no transition animation is chosen.
        /// </summary>
        public void OverridePendingTransition(int enterAnim, int exitAnim) { }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnPostCreate(Bundle savedInstanceState) { }
        protected virtual void OnResume() { }
        protected virtual void OnPostResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnBackPressed() => Finish();
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        public virtual void OnTrimMemory(TrimMemory level) { }
        public virtual void OnLowMemory() { }

        /// <summary>
        /// OnCreate always gets null, so an activity never sees a restored state, unlike Android
        /// after a recreation.
        /// </summary>
        internal void PerformCreate() { LifecycleState = State.Created; OnCreate(null); }
        internal void PerformStart(bool restart)
        {
            if (restart) OnRestart();
            OnStart();
            LifecycleState = State.Started;
            if (!restart) OnPostCreate(null);
        }
        internal void PerformResume() { OnResume(); LifecycleState = State.Resumed; OnPostResume(); }
        internal void PerformPause() { if (LifecycleState != State.Resumed) return; OnPause(); LifecycleState = State.Paused; }
        internal void PerformStop()
        {
            if (LifecycleState != State.Paused && LifecycleState != State.Started) return;
            // The bundle handed to OnSaveInstanceState is discarded once it returns, so nothing
            // saved here comes back.
            if (!IsFinishing) OnSaveInstanceState(new Bundle());
            OnStop();
            LifecycleState = State.Stopped;
        }
        internal void PerformDestroy()
        {
            if (LifecycleState == State.Destroyed) return;
            PerformPause();
            PerformStop();
            IsFinishing = true;
            OnDestroy();
            LifecycleState = State.Destroyed;
        }
    }

    // Show() puts the dialog over its activity (AndroidHost lists it and the screen dump shows it); Back cancels it when cancelable.
    public partial class Dialog : Java.Lang.Object, IDialogInterface
    {
        bool created;
        public Dialog(Context context) : this(context, 0) { }
        /// <summary>
        /// The theme id is ignored in this stub.
        /// </summary>
        public Dialog(Context context, int themeResId)
        {
            Context = context;
            Window = new Window(context);
            OwnerActivity = AndroidHost.ActivityOf(context);
        }
        protected Dialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; }
        public Window Window { get; }
        public Activity OwnerActivity { get; set; }
        public bool IsShowing { get; private set; }
        public bool Cancelable { get; private set; } = true;
        public string Title { get; private set; }
        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;

        public void SetCancelable(bool flag) => Cancelable = flag;
        public virtual void SetTitle(string title) => Title = title;
        public virtual void SetContentView(View view) => Window.SetContentView(view);
        public virtual void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);
        public View FindViewById(int id) => Window.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)Window.FindViewById(id);

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }
        public virtual void OnBackPressed() { if (Cancelable) Cancel(); }

        public virtual void Show()
        {
            if (IsShowing) return;
            if (!created) { created = true; OnCreate(null); }
            OnStart();
            IsShowing = true;
            AndroidHost.DialogShown(this);
        }
        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            AndroidHost.DialogDismissed(this);
            OnStop();
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }
        public virtual void Cancel()
        {
            if (IsShowing) CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }
    }

    public enum NotificationImportance { Unspecified = -1000, None = 0, Min = 1, Low = 2, Default = 3, High = 4, Max = 5 }
    [Flags] public enum PendingIntentFlags { Immutable = 0x4000000, UpdateCurrent = 0x8000000, CancelCurrent = 0x10000000, NoCreate = 0x20000000, OneShot = 0x40000000 }

    public partial class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; Name = name; Importance = importance; }
        public string Id { get; }
        public string Name { get; }
        public NotificationImportance Importance { get; }
        public string Description { get; set; }
    }

    // What NotificationCompat.Builder.Build() produces: the stand-in keeps the posted texts and the content intent.
    public partial class Notification : Java.Lang.Object, IParcelable
    {
        public int SmallIcon { get; set; }
        public int Color { get; set; }
        public PendingIntent ContentIntent { get; set; }
        public string ChannelId { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public bool AutoCancel { get; set; }
        public override string ToString() => $"Notification {{ title=\"{Title}\" text=\"{Text}\" intent={ContentIntent?.Intent} }}";
    }

    public partial class NotificationManager : Java.Lang.Object
    {
        public void CreateNotificationChannel(NotificationChannel channel) { lock (AndroidHost.NotificationChannels) AndroidHost.NotificationChannels[channel.Id] = channel; }
        // From Android O a notification needs a channel made before, else it is dropped (with a log line).
        public void Notify(int id, Notification notification)
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O && !AndroidHost.NotificationChannels.ContainsKey(notification.ChannelId ?? ""))
            {
                lock (AndroidHost.Logcat) AndroidHost.Logcat.Add("E/NotificationService: No Channel found for " + notification);
                return;
            }
            lock (AndroidHost.Notifications)
            {
                AndroidHost.Notifications.RemoveAll(n => n.Id == id);
                AndroidHost.Notifications.Add(new AndroidHost.PostedNotification(id, notification));
            }
        }
        public void Cancel(int id) { lock (AndroidHost.Notifications) AndroidHost.Notifications.RemoveAll(n => n.Id == id); }
        public void CancelAll() { lock (AndroidHost.Notifications) AndroidHost.Notifications.Clear(); }
    }

    // Send() starts the activity of its intent (a tap on the notification). As on Android, GetActivity hands out
    // the live pending intent of the same request code and target again, with its old extras unless
    // UpdateCurrent; a OneShot one is used up by Send.
    public partial class PendingIntent : Java.Lang.Object, IParcelable
    {
        static readonly Dictionary<(int, Type, string), PendingIntent> live = new Dictionary<(int, Type, string), PendingIntent>();
        (int, Type, string) key;
        bool oneShot;

        PendingIntent(Context context, Intent intent) { Context = context; Intent = intent; }
        public Context Context { get; }
        public Intent Intent { get; private set; }
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            // The key holds only the request code, target class and action, so intents that differ
            // only in data, type or categories share one pending intent here, while Android also
            // compares those. NoCreate and CancelCurrent are ignored: NoCreate still makes a new
            // pending intent instead of giving null, and CancelCurrent hands back the live one
            // instead of replacing it.
            var key = (requestCode, intent.ComponentType, intent.Action);
            lock (live)
            {
                if (live.TryGetValue(key, out var p))
                {
                    if ((flags & PendingIntentFlags.UpdateCurrent) != 0) p.Intent = intent;
                    return p;
                }
                return live[key] = new PendingIntent(context, intent) { key = key, oneShot = (flags & PendingIntentFlags.OneShot) != 0 };
            }
        }
        public void Send()
        {
            if (oneShot) lock (live) live.Remove(key);
            AndroidHost.RunOnUiThread(() => AndroidHost.StartActivity(Application.Context ?? Context, Intent.AddFlags(ActivityFlags.NewTask)));
        }
    }

    public partial class ActivityManager : Java.Lang.Object
    {
        public partial class RunningServiceInfo : Java.Lang.Object
        {
            public ComponentName Service { get; set; }
        }
        // No service runs in the background of the stand-in.
        public IList<RunningServiceInfo> GetRunningServices(int maxNum) => new List<RunningServiceInfo>();
    }
}
