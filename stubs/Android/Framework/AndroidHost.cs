// The stand-in's own host (no Android counterpart): owns the UI thread and its looper, builds the [Application], starts and finishes activities,
// routes intents ([IntentFilter] match, else "sent to another app"), and gives the launcher and the tests their view of the device.
//
// Folders (each settable before Start):
//   ResourceDir  = the first "002_CytalioDroid/Resources" found walking up from AppContext.BaseDirectory, then from the current directory.
//   AssetsDir    = likewise "002_CytalioDroid/Assets";  ManifestPath = "002_CytalioDroid/Properties/AndroidManifest.xml".
//   DataDir      = $CYTALIO_DATA, else ".data" under the current directory. SharedPreferences live in DataDir/prefs/<name>.xml;
//                  Start points the Personal folder (where Db.cs puts DB.db3) at DataDir by setting XDG_DOCUMENTS_DIR in the process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public static partial class AndroidHost
    {
        public sealed class PostedNotification
        {
            public PostedNotification(int id, Notification notification) { Id = id; Notification = notification; }
            public int Id { get; }
            public Notification Notification { get; }
            public override string ToString() => Id + ": " + Notification;
        }

        static string resourceDir, assetsDir, manifestPath, dataDir;
        static string FindUp(string relative)
        {
            foreach (var start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    var p = Path.Combine(d.FullName, relative);
                    if (Directory.Exists(p) || File.Exists(p)) return p;
                }
            return Path.Combine(Directory.GetCurrentDirectory(), relative);
        }
        public static string ResourceDir { get => resourceDir ?? (resourceDir = FindUp("002_CytalioDroid/Resources")); set => resourceDir = value; }
        public static string AssetsDir { get => assetsDir ?? (assetsDir = FindUp("002_CytalioDroid/Assets")); set => assetsDir = value; }
        public static string ManifestPath { get => manifestPath ?? (manifestPath = FindUp("002_CytalioDroid/Properties/AndroidManifest.xml")); set => manifestPath = value; }
        public static string DataDir
        {
            get => dataDir ?? (dataDir = Path.GetFullPath(System.Environment.GetEnvironmentVariable("CYTALIO_DATA") ?? Path.Combine(Directory.GetCurrentDirectory(), ".data")));
            set => dataDir = value == null ? null : Path.GetFullPath(value);
        }

        // ---- device state the tests read or set ----
        public static bool Online { get; set; } = true;
        public static bool KeyboardShown { get; internal set; }
        // Animation and animator times are multiplied by this (0 = end on the next turn of the looper).
        public static double AnimationScale { get; set; } = 1.0;
        // The last toast or snackbar text; setting it (the Snackbar stand-in does) also adds it to Messages.
        public static string LastMessage { get => lastMessage; set { lastMessage = value; if (value != null) lock (Messages) Messages.Add(value); } }
        static string lastMessage;
        public static List<string> Messages { get; } = new List<string>();
        public static List<Intent> SentIntents { get; } = new List<Intent>();
        public static List<PostedNotification> Notifications { get; } = new List<PostedNotification>();
        public static Dictionary<string, NotificationChannel> NotificationChannels { get; } = new Dictionary<string, NotificationChannel>();
        public static List<string> Logcat { get; } = new List<string>();
        // Exceptions thrown by code run on the UI thread (on a device the app would crash); also written to stderr.
        public static List<Exception> Errors { get; } = new List<Exception>();
        public static Assembly AppAssembly { get; private set; }
        // Raised on the UI thread after Application.OnCreate, before the launcher activity starts (the launcher sets Config.ENV here).
        public static event Action<Application> ApplicationCreated;


        internal static void ReportCrash(Exception e)
        {
            lock (Errors) Errors.Add(e);
            Console.Error.WriteLine("E/AndroidRuntime: FATAL EXCEPTION on the UI thread: " + e);
        }

        internal static IEnumerable<Type> TypesOf(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        // ---- the UI thread ----
        static readonly object sync = new object();
        static Thread uiThread;
        static Handler mainHandler;
        public static int InvokeTimeoutMs { get; set; } = 60000;

        static void EnsureUiThread()
        {
            lock (sync)
            {
                if (uiThread != null) return;
                using (var ready = new ManualResetEventSlim())
                {
                    uiThread = new Thread(() =>
                    {
                        var looper = Looper.PrepareMain();
                        SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(looper));
                        ready.Set();
                        looper.Loop();
                    }) { IsBackground = true, Name = "main (UI)" };
                    uiThread.Start();
                    ready.Wait();
                }
            }
        }
        internal static Looper MainLooper { get { EnsureUiThread(); return Looper.MainLooper; } }
        internal static Handler MainHandler => mainHandler ?? (mainHandler = new Handler(MainLooper));
        public static bool IsUiThread => uiThread != null && Thread.CurrentThread == uiThread;

        internal static void RunOnUiThread(Action action) { if (IsUiThread) action(); else MainLooper.Enqueue(0, action); }

        // Runs the action on the UI thread and waits; its exception comes back to the caller.
        public static void Invoke(Action action)
        {
            if (IsUiThread) { action(); return; }
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                MainLooper.Enqueue(0, () => { try { action(); } catch (Exception e) { error = e; } finally { done.Set(); } });
                if (!done.Wait(InvokeTimeoutMs)) throw new TimeoutException("The UI thread did not run the call within " + InvokeTimeoutMs + " ms");
            }
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }
        public static T Invoke<T>(Func<T> func) { T r = default(T); Invoke(() => { r = func(); }); return r; }

        // Evaluates the condition on the UI thread (between its messages) until it holds or the time is up.
        public static bool WaitUntil(Func<bool> condition, int timeoutMs = 10000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (true)
            {
                if (IsUiThread) { if (condition()) return true; }
                else if (Invoke(condition)) return true;
                if (DateTime.UtcNow >= end) return false;
                if (IsUiThread) MainLooper.RunNext(10); else Thread.Sleep(10);
            }
        }

        // ---- application, activities, services ----
        static readonly List<Activity> stack = new List<Activity>();
        static readonly List<Dialog> dialogs = new List<Dialog>();

        public static Application Application => Android.App.Application.Context as Application;
        public static Activity ForegroundActivity { get { lock (stack) return stack.LastOrDefault(); } }
        public static IReadOnlyList<Activity> Activities { get { lock (stack) return stack.ToList(); } }
        public static Dialog ForegroundDialog { get { var a = ForegroundActivity; lock (dialogs) return dialogs.LastOrDefault(d => d.OwnerActivity == a || d.OwnerActivity == null); } }

        // Builds the [Application] class (its (IntPtr, JniHandleOwnership) constructor), calls OnCreate, then starts the
        // [Activity(MainLauncher = true)] (or launchIntent). A running app is stopped first. The launch itself runs on the looper.
        public static void Start(Assembly appAssembly, Intent launchIntent = null)
        {
            if (Application != null) Stop();
            AppAssembly = appAssembly;
            Directory.CreateDirectory(DataDir);
            System.Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", DataDir);
            Invoke(() =>
            {
                ResourceTable.Load(appAssembly);
                var types = TypesOf(appAssembly).ToList();
                var appType = types.FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && t.GetCustomAttribute<ApplicationAttribute>() != null);
                var app = appType == null ? new Application()
                    : (Application)Activator.CreateInstance(appType, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer }, null);
                Android.App.Application.Context = app;
                app.OnCreate();
                ApplicationCreated?.Invoke(app);
                StartActivity(app, launchIntent ?? new Intent(Intent.ActionMain) { ComponentType = LauncherActivity }.AddCategory(Intent.CategoryLauncher).AddFlags(ActivityFlags.NewTask));
            });
        }

        internal static Type LauncherActivity => TypesOf(AppAssembly).FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);

        // Finishes every activity and clears the host's state, so a test can Start again in the same process.
        // Application.Context stays set (background threads of the app may still use it) until the next Start replaces it.
        public static void Stop()
        {
            if (uiThread == null) return;
            Invoke(() =>
            {
                foreach (var a in Activities.AsEnumerable().Reverse())
                {
                    lock (stack) stack.Remove(a);
                    try { a.PerformDestroy(); } catch (Exception e) { ReportCrash(e); }
                }
                lock (dialogs) dialogs.Clear();
                MainLooper.Clear();
            });
            lastMessage = null;
            Online = true;
            KeyboardShown = false;
            lock (Messages) Messages.Clear();
            lock (SentIntents) SentIntents.Clear();
            lock (Notifications) Notifications.Clear();
            lock (NotificationChannels) NotificationChannels.Clear();
            lock (Logcat) Logcat.Clear();
            lock (Errors) Errors.Clear();
            SharedPreferences.ForgetAll();
            ResourceTable.ForgetValues();
        }

        public static T CreateService<T>() where T : Service => (T)CreateService(typeof(T));
        public static Service StartService(Type serviceType) => CreateService(serviceType);
        // Constructs a [Service] class with the application as its context and calls OnCreate (on the UI thread).
        public static Service CreateService(Type serviceType) => Invoke(() =>
        {
            var s = (Service)Activator.CreateInstance(serviceType, true);
            s.SetBaseContext(Application);
            s.OnCreate();
            return s;
        });

        internal static Activity ActivityOf(Context c)
        {
            for (int i = 0; c != null && i < 20; i++, c = (c as ContextWrapper)?.BaseContext)
                if (c is Activity a) return a;
            return null;
        }

        static bool IsForOtherApp(Intent i)
        {
            var scheme = i.Data?.Scheme?.ToLowerInvariant();
            return i.Action == Intent.ActionChooser || i.Action == Intent.ActionSend || i.Action == Intent.ActionSendto
                || (i.Action == Intent.ActionView && new[] { "http", "https", "market", "mailto", "tel", "geo" }.Contains(scheme));
        }

        static Type MatchActivity(Intent intent)
        {
            if (intent.Action == null || AppAssembly == null) return null;
            var data = intent.Data;
            foreach (var t in TypesOf(AppAssembly).Where(t => typeof(Activity).IsAssignableFrom(t)))
                foreach (IntentFilterAttribute f in t.GetCustomAttributes(typeof(IntentFilterAttribute), false))
                {
                    if (!f.Actions.Contains(intent.Action)) continue;
                    if (!intent.Categories.Append(Intent.CategoryDefault).All(c => (f.Categories ?? new string[0]).Contains(c))) continue;
                    if (data == null ? f.DataScheme != null : f.DataScheme == null
                        || !string.Equals(f.DataScheme, data.Scheme, StringComparison.OrdinalIgnoreCase)
                        || (f.DataHost != null && !string.Equals(f.DataHost, data.Host, StringComparison.OrdinalIgnoreCase))
                        || (f.DataPathPrefix != null && !(data.Path ?? "").StartsWith(f.DataPathPrefix))
                        || (f.DataPath != null && data.Path != f.DataPath)) continue;
                    return t;
                }
            return null;
        }

        internal static ComponentName Resolve(Intent intent)
        {
            var t = intent.ComponentType ?? MatchActivity(intent);
            if (t != null) return new ComponentName(Android.Content.PM.PackageManager.Instance.PackageName, t.FullName);
            return IsForOtherApp(intent) ? new ComponentName("other.app", intent.Action) : null;
        }

        // Context.StartActivity lands here: an activity of the app is launched on the looper; an intent for another app is recorded in SentIntents.
        internal static void StartActivity(Context from, Intent intent)
        {
            var type = intent.ComponentType ?? MatchActivity(intent);
            if (type == null)
            {
                if (!IsForOtherApp(intent)) throw new ActivityNotFoundException("No Activity found to handle " + intent);
                lock (SentIntents) SentIntents.Add(intent);
                return;
            }
            MainLooper.Enqueue(0, () => Launch(type, intent));
        }

        // Starts an intent as if from outside the app (a test, a link, a notification).
        public static void StartActivity(Intent intent) => Invoke(() => StartActivity(Application, intent.AddFlags(ActivityFlags.NewTask)));
        public static void OpenUrl(string url) => StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)).AddCategory(Intent.CategoryBrowsable));

        static void Launch(Type type, Intent intent)
        {
            var app = Application ?? throw new InvalidOperationException("The app is not started");
            if (intent.Flags.HasFlag(ActivityFlags.ClearTask) && intent.Flags.HasFlag(ActivityFlags.NewTask))
                foreach (var a in Activities.AsEnumerable().Reverse()) Remove(a);
            else if (intent.Flags.HasFlag(ActivityFlags.ClearTop))
            {
                var list = Activities.ToList();
                int idx = list.FindLastIndex(a => a.GetType() == type);
                if (idx >= 0) for (int i = list.Count - 1; i >= idx; i--) Remove(list[i]);
            }
            var prev = ForegroundActivity;
            prev?.PerformPause();
            var act = (Activity)Activator.CreateInstance(type, true);
            act.Attach(intent, app);
            lock (stack) stack.Add(act);
            try
            {
                act.PerformCreate();
                if (act.IsFinishing) { Remove(act); ResumeTop(); return; }
                act.PerformStart(false);
                act.PerformResume();
            }
            catch
            {
                // On a device the app would crash; here the broken activity is dropped and the crash reported.
                lock (stack) stack.Remove(act);
                ResumeTop();
                throw;
            }
            if (prev != null && prev != ForegroundActivity) prev.PerformStop();
        }

        static void Remove(Activity a)
        {
            lock (stack) stack.Remove(a);
            lock (dialogs) dialogs.RemoveAll(d => d.OwnerActivity == a);
            a.PerformDestroy();
        }

        static void ResumeTop()
        {
            var top = ForegroundActivity;
            if (top == null) return;
            if (top.LifecycleState == Activity.State.Stopped) top.PerformStart(true);
            if (top.LifecycleState != Activity.State.Resumed) top.PerformResume();
        }

        // Activity.Finish lands here (posted): the activity is paused, taken off the stack, the one below resumes, then it stops and is destroyed.
        internal static void FinishActivity(Activity a)
        {
            bool wasTop;
            lock (stack) { if (!stack.Contains(a)) return; wasTop = stack.Last() == a; }
            if (wasTop) a.PerformPause();
            lock (stack) stack.Remove(a);
            lock (dialogs) dialogs.RemoveAll(d => d.OwnerActivity == a);
            if (wasTop) ResumeTop();
            a.PerformDestroy();
        }

        internal static void DialogShown(Dialog d) { lock (dialogs) { dialogs.Remove(d); dialogs.Add(d); } }
        internal static void DialogDismissed(Dialog d) { lock (dialogs) dialogs.Remove(d); }

        // ---- the launcher's and tests' view of the screen ----

        // Back: the open dialog first (cancel), else the foreground activity's OnBackPressed.
        public static void Back() => Invoke(() =>
        {
            var d = ForegroundDialog;
            if (d != null) d.OnBackPressed(); else ForegroundActivity?.OnBackPressed();
        });

        // "up" in the action bar: OnOptionsItemSelected with Android.Resource.Id.Home.
        public static bool Up() => Invoke(() => ForegroundActivity?.OnOptionsItemSelected(new MenuItem(Android.Resource.Id.Home)) ?? false);

        static IEnumerable<View> Roots()
        {
            var d = ForegroundDialog;
            if (d != null) yield return d.Window.DecorView;
            var a = ForegroundActivity;
            if (a != null) yield return a.Window.DecorView;
        }

        static IEnumerable<View> Walk(View v, bool shownOnly)
        {
            if (shownOnly && v.Visibility != ViewStates.Visible) yield break;
            yield return v;
            if (v is ViewGroup g)
                foreach (var c in (shownOnly ? g.ShownChildren() : g.Children).ToList())
                    foreach (var x in Walk(c, shownOnly)) yield return x;
        }

        static int IdOfName(string idName)
        {
            var n = idName.Trim();
            if (n.StartsWith("@")) return ResourceTable.IdOfReference(n.Replace("@+", "@"));
            bool fw = n.StartsWith("android:");
            return ResourceTable.IdOf("id", fw ? n.Substring(8) : n, fw);
        }

        // The views with this id name ("tvTitle", "android:content"): the shown ones (dialog first, then activity); if none is shown, the hidden ones.
        public static IList<View> FindViews(string idName) => Invoke(() =>
        {
            int id = IdOfName(idName);
            if (id == 0) return (IList<View>)new List<View>();
            var shown = Roots().SelectMany(r => Walk(r, true)).Where(v => v.Id == id).ToList();
            return shown.Count > 0 ? shown : Roots().SelectMany(r => Walk(r, false)).Where(v => v.Id == id).ToList();
        });
        public static View FindView(string idName) => FindViews(idName).FirstOrDefault();

        // A tap on the index-th shown view with this id; the click goes to the view or the nearest ancestor that takes clicks.
        public static bool Tap(string idName, int index = 0) => Invoke(() =>
        {
            var v = FindViews(idName).Where(x => x.IsShown).ElementAtOrDefault(index);
            return v != null && v.Tap(false);
        });
        public static bool LongTap(string idName, int index = 0) => Invoke(() =>
        {
            var v = FindViews(idName).Where(x => x.IsShown).ElementAtOrDefault(index);
            return v != null && v.Tap(true);
        });
        // A tap on the first shown text view (dialog first) whose text is exactly this, e.g. a preference title or a dialog button.
        public static bool TapText(string text) => Invoke(() =>
            Roots().SelectMany(r => Walk(r, true)).OfType<Android.Widget.TextView>().FirstOrDefault(t => t.Text == text)?.Tap(false) ?? false);
        // Focuses the text field and replaces its text (TextChanged fires).
        public static bool Type(string idName, string text) => Invoke(() =>
        {
            if (!(FindViews(idName).FirstOrDefault(x => x.IsShown) is Android.Widget.TextView tv) || !tv.Enabled) return false;
            tv.RequestFocus();
            tv.Text = text;
            return true;
        });

        // A tap on the index-th posted notification: its content intent is sent; an auto-cancel one goes away.
        public static bool TapNotification(int index = 0)
        {
            PostedNotification n;
            lock (Notifications) { n = Notifications.ElementAtOrDefault(index); if (n?.Notification.AutoCancel == true) Notifications.Remove(n); }
            n?.Notification.ContentIntent?.Send();
            return n != null;
        }

        // Text dump: the foreground activity, its open dialog with its views, the activity's shown views (one per line, indented:
        // "<id name> <Class> <text/state>"; views with neither id nor content are skipped), then the last toast/snackbar text, the last intent
        // sent to another app and the posted notifications.
        public static string Screen() => Invoke(() =>
        {
            var sb = new StringBuilder();
            var a = ForegroundActivity;
            sb.AppendLine("Activity: " + (a == null ? "(none)" : a.GetType().Name + (a.Title != null ? " \"" + a.Title + "\"" : "")));
            var d = ForegroundDialog;
            if (d != null) { sb.AppendLine("Dialog: " + d.GetType().Name + (d.Title != null ? " \"" + d.Title + "\"" : "")); Dump(d.Window.DecorView, 1, sb); }
            if (a != null) { sb.AppendLine("Views:"); Dump(a.Window.DecorView, 1, sb); }
            if (LastMessage != null) sb.AppendLine("Message: " + LastMessage);
            lock (SentIntents) if (SentIntents.Count > 0) sb.AppendLine("Sent to another app: " + SentIntents.Last());
            lock (Notifications) foreach (var n in Notifications) sb.AppendLine("Notification " + n);
            return sb.ToString();
        });

        static void Dump(View v, int depth, StringBuilder sb)
        {
            if (v.Visibility != ViewStates.Visible) return;
            var desc = v.ScreenDescription();
            bool print = !(v is DecorView) && v.Id != Android.Resource.Id.Content && (v.Id != -1 || desc.Length > 0);
            if (print)
            {
                var name = v.Id == -1 ? "-" : ResourceTable.IdName(v.Id) ?? "#" + v.Id;
                sb.Append(' ', depth * 2).Append(name).Append(' ').Append(v.GetType().Name).AppendLine(desc);
            }
            if (v is ViewGroup g)
                foreach (var c in g.ShownChildren().ToList()) Dump(c, print ? depth + 1 : depth, sb);
        }
    }
}
