// Stand-in for Mono.Android's Android.Content: Context (resources, services, preferences, starting activities through AndroidHost), Intent, SharedPreferences, dialog interfaces.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
    public enum FileCreationMode { Private = 0, WorldReadable = 1, WorldWriteable = 2, MultiProcess = 4, Append = 32768 }
    public enum TrimMemory { RunningModerate = 5, RunningLow = 10, RunningCritical = 15, UiHidden = 20, Background = 40, Moderate = 60, Complete = 80 }
    public enum DialogButtonType { Neutral = -3, Negative = -2, Positive = -1 }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 1, GrantWriteUriPermission = 2, ClearTask = 0x8000, NoAnimation = 0x10000,
        ReorderToFront = 0x20000, ClearTop = 0x4000000, NewTask = 0x10000000, SingleTop = 0x20000000, NoHistory = 0x40000000,
    }

    public partial class ActivityNotFoundException : Android.Util.AndroidRuntimeException
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }

    public partial class Context : Java.Lang.Object
    {
        public const string ActivityService = "activity";
        public const string ConnectivityService = "connectivity";
        public const string InputMethodService = "input_method";
        public const string LayoutInflaterService = "layout_inflater";
        public const string NotificationService = "notification";
        public const string WindowService = "window";

        public Context() { }
        protected Context(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual Resources Resources => Resources.Instance;
        public virtual AssetManager Assets => AssetManager.Instance;
        public virtual Context ApplicationContext => Application.Context ?? this;
        public virtual string PackageName => PackageManager.Instance.PackageName;
        public virtual PackageManager PackageManager => PackageManager.Instance;
        public string GetString(int resId) => Resources.GetString(resId);
        public Android.Graphics.Color GetColor(int id) => Resources.GetColor(id);
        public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray(attrs);

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case LayoutInflaterService: return Android.Views.LayoutInflater.From(this);
                case ConnectivityService: return new Android.Net.ConnectivityManager();
                case InputMethodService: return new Android.Views.InputMethods.InputMethodManager();
                case NotificationService: return new NotificationManager();
                case ActivityService: return new ActivityManager();
                case WindowService: return Android.Views.WindowManagerImpl.Instance;
                default: return null;
            }
        }

        public virtual void StartActivity(Intent intent) => AndroidHost.StartActivity(this, intent);

        /// <summary>
        /// The mode is ignored, so every mode opens the same shared object by name.
        /// </summary>
        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Get(name);

        public virtual Java.IO.File GetExternalFilesDir(string type)
        {
            var dir = Path.Combine(AndroidHost.DataDir, "files", type ?? "");
            Directory.CreateDirectory(dir);
            return new Java.IO.File(dir);
        }
    }

    public partial class ContextWrapper : Context
    {
        public ContextWrapper(Context baseContext) { BaseContext = baseContext; }
        protected ContextWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Context BaseContext { get; protected set; }
        internal void SetBaseContext(Context context) => BaseContext = context;
    }

    public partial class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls) { PackageName = pkg; ClassName = cls; }
        public string PackageName { get; }
        public string ClassName { get; }
        public override string ToString() => "ComponentInfo{" + PackageName + "/" + ClassName + "}";
    }

    public partial class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        /// <summary>
        /// The package context is ignored; only the class is kept.
        /// </summary>
        public Intent(Context packageContext, Type type) { ComponentType = type; }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string DataString => Data?.ToString();
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        public Bundle Extras { get; private set; }
        public ICollection<string> Categories { get; } = new List<string>();
        // The class named by Intent(Context, Type): the stand-in's explicit component.
        public Type ComponentType { get; set; }
        public ComponentName Component => ComponentType == null ? null : new ComponentName(PackageManager.Instance.PackageName, ComponentType.FullName);

        Bundle E => Extras ?? (Extras = new Bundle());
        public Intent SetType(string type) { Type = type; return this; }
        public Intent AddCategory(string category) { Categories.Add(category); return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent PutExtras(Bundle extras) { foreach (var k in extras.KeysForCopy()) E.Put(k, extras.Get(k)); return this; }
        public Intent PutExtra(string name, string value) { E.PutString(name, value); return this; }
        public Intent PutExtra(string name, int value) { E.PutInt(name, value); return this; }
        public Intent PutExtra(string name, long value) { E.PutLong(name, value); return this; }
        public Intent PutExtra(string name, bool value) { E.PutBoolean(name, value); return this; }
        public Intent PutExtra(string name, IParcelable value) { E.PutParcelable(name, value); return this; }
        public string GetStringExtra(string name) => Extras?.GetString(name);

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser).PutExtra(ExtraIntent, target);
            if (title != null) chooser.PutExtra(ExtraTitle, title);
            return chooser;
        }

        // Null when neither an activity of the app nor one of the "other apps" (browser, market, mail, share) would take it.
        public ComponentName ResolveActivity(PackageManager pm) => AndroidHost.Resolve(this);

        public override string ToString()
        {
            var parts = new List<string>();
            if (Action != null) parts.Add("act=" + Action);
            if (Categories.Count > 0) parts.Add("cat=[" + string.Join(",", Categories) + "]");
            if (Data != null) parts.Add("dat=" + Data);
            if (Type != null) parts.Add("typ=" + Type);
            if (ComponentType != null) parts.Add("cmp=" + ComponentType.Name);
            if (Extras != null) parts.Add("extras=" + Extras);
            return "Intent { " + string.Join(" ", parts) + " }";
        }
    }

    public interface IDialogInterface : IJavaObject
    {
        void Cancel();
        void Dismiss();
    }
    public interface IDialogInterfaceOnClickListener : IJavaObject { void OnClick(IDialogInterface dialog, int which); }

    public interface ISharedPreferencesOnSharedPreferenceChangeListener : IJavaObject
    {
        void OnSharedPreferenceChanged(ISharedPreferences sharedPreferences, string key);
    }

    public interface ISharedPreferences : IJavaObject
    {
        bool Contains(string key);
        bool GetBoolean(string key, bool defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
        void RegisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener);
        void UnregisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener);
    }

    public interface ISharedPreferencesEditor : IJavaObject
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor Remove(string key);
        ISharedPreferencesEditor Clear();
        void Apply();
        bool Commit();
    }

    // One file per name: <DataDir>/prefs/<name>.xml, written on Apply/Commit. Listeners are told on the UI thread.
    sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();
        readonly string file;
        readonly Dictionary<string, object> map = new Dictionary<string, object>();
        readonly List<ISharedPreferencesOnSharedPreferenceChangeListener> listeners = new List<ISharedPreferencesOnSharedPreferenceChangeListener>();

        internal static SharedPreferences Get(string name)
        {
            lock (open)
            {
                if (!open.TryGetValue(name, out var p)) open[name] = p = new SharedPreferences(Path.Combine(AndroidHost.DataDir, "prefs", name + ".xml"));
                return p;
            }
        }
        internal static void ForgetAll() { lock (open) open.Clear(); }

        SharedPreferences(string file)
        {
            this.file = file;
            if (!File.Exists(file)) return;
            foreach (var e in XDocument.Load(file).Root.Elements())
            {
                // Only string, boolean, int and long entries are read back; float and string-set
                // entries, which Android can write, are skipped without error.
                string k = (string)e.Attribute("name"), v = (string)e.Attribute("value");
                switch (e.Name.LocalName)
                {
                    case "string": map[k] = e.Value; break;
                    case "boolean": map[k] = bool.Parse(v); break;
                    case "int": map[k] = int.Parse(v); break;
                    case "long": map[k] = long.Parse(v); break;
                }
            }
        }

        /// <summary>
        /// A value stored under another type gives the default here, whereas Android throws
        /// ClassCastException. For example, GetInt on a key saved as a string returns defValue.
        /// </summary>
        T Get<T>(string key, T def) { lock (map) return map.TryGetValue(key, out var v) && v is T t ? t : def; }
        public bool Contains(string key) { lock (map) return map.ContainsKey(key); }
        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);
        public int GetInt(string key, int defValue) => Get(key, defValue);
        public long GetLong(string key, long defValue) => Get(key, defValue);
        public string GetString(string key, string defValue) => Get(key, defValue);
        public ISharedPreferencesEditor Edit() => new Editor(this);
        public void RegisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener l) { lock (listeners) if (!listeners.Contains(l)) listeners.Add(l); }
        public void UnregisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener l) { lock (listeners) listeners.Remove(l); }

        void Commit(Dictionary<string, object> changes, bool clear)
        {
            XElement root;
            lock (map)
            {
                if (clear) map.Clear();
                foreach (var kv in changes) if (kv.Value == null) map.Remove(kv.Key); else map[kv.Key] = kv.Value;
                root = new XElement("map", map.Select(kv =>
                    kv.Value is string s ? new XElement("string", new XAttribute("name", kv.Key), s)
                    : new XElement(kv.Value is bool ? "boolean" : kv.Value is int ? "int" : kv.Value is long ? "long" : "string",
                        new XAttribute("name", kv.Key), new XAttribute("value", Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture).ToLowerInvariant()))));
            }
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            new XDocument(root).Save(file);
            ISharedPreferencesOnSharedPreferenceChangeListener[] ls;
            lock (listeners) ls = listeners.ToArray();
            if (ls.Length > 0)
                AndroidHost.RunOnUiThread(() => { foreach (var k in changes.Keys) foreach (var l in ls) l.OnSharedPreferenceChanged(this, k); });
        }

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences prefs;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            bool clear;
            public Editor(SharedPreferences prefs) { this.prefs = prefs; }
            ISharedPreferencesEditor Put(string key, object value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);
            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
            public ISharedPreferencesEditor Remove(string key) => Put(key, null);
            public ISharedPreferencesEditor Clear() { clear = true; return this; }
            /// <summary>
            /// Writes to disk at once on the calling thread, unlike Android, whose apply updates
            /// memory and writes the file in the background.
            /// </summary>
            public void Apply() => Commit();
            /// <summary>
            /// Always returns true: a failed write throws from the XML save instead of giving false
            /// as on Android.
            /// </summary>
            public bool Commit() { prefs.Commit(new Dictionary<string, object>(changes), clear); changes.Clear(); clear = false; return true; }
        }
    }
}
