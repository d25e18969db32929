// Stand-in for Mono.Android's Android.OS: Bundle, Build, Handler/Looper (the one UI thread's queue), IBinder, IParcelable, Environment.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Runtime;

namespace Android.OS
{
    public interface IParcelable : IJavaObject { }
    public interface IBinder : IJavaObject { }
    public partial class Binder : Java.Lang.Object, IBinder { }

    public partial class Bundle : Java.Lang.Object, IParcelable
    {
        readonly Dictionary<string, object> map = new Dictionary<string, object>();
        public Bundle() { }
        T Get<T>(string key, T def) => key != null && map.TryGetValue(key, out var v) && v is T t ? t : def;
        public bool ContainsKey(string key) => key != null && map.ContainsKey(key);
        internal List<string> KeysForCopy() => map.Keys.ToList();
        internal void Put(string key, object value) => map[key] = value;
        public object Get(string key) => Get<object>(key, null);
        public string GetString(string key) => Get<string>(key, null);
        public string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public int GetInt(string key) => Get(key, 0);
        public int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public long GetLong(string key) => Get(key, 0L);
        public long GetLong(string key, long defaultValue) => Get(key, defaultValue);
        public bool GetBoolean(string key) => Get(key, false);
        public bool GetBoolean(string key, bool defaultValue) => Get(key, defaultValue);
        public IList<string> GetStringArrayList(string key) => Get<IList<string>>(key, null);
        public void PutString(string key, string value) => map[key] = value;
        public void PutInt(string key, int value) => map[key] = value;
        public void PutLong(string key, long value) => map[key] = value;
        public void PutBoolean(string key, bool value) => map[key] = value;
        public void PutStringArrayList(string key, IList<string> value) => map[key] = value;
        public void PutParcelable(string key, IParcelable value) => map[key] = value;
        public override string ToString() => "Bundle[{" + string.Join(", ", map.Select(kv => kv.Key + "=" + kv.Value)) + "}]";
    }

    public enum BuildVersionCodes { Base = 1, IceCreamSandwich = 14, JellyBean = 16, JellyBeanMr1 = 17, Kitkat = 19, KitkatWatch = 20, Lollipop = 21, LollipopMr1 = 22, M = 23, N = 24, NMr1 = 25, O = 26, OMr1 = 27, P = 28 }

    public static partial class Build
    {
        /// <summary>
        /// Fixed strings in this stub; on a device Build reads these from the system's build
        /// properties.
        /// </summary>
        public static string Manufacturer => "Stand-in";
        public static string Brand => "cytalio";
        public static string Model => "Host 1080x1920";
        public static partial class VERSION
        {
            // The stand-in device runs Android 8.0 (API 26): channels, FileProvider and the newer code paths.
            public static BuildVersionCodes SdkInt => BuildVersionCodes.O;
            public static string Sdk => "26";
        }
    }

    public static partial class Environment
    {
        public const string DirectoryPictures = "Pictures";
    }

    // The queue of one thread: messages run in time order (then in posting order). The host's UI thread owns MainLooper.
    public sealed partial class Looper : Java.Lang.Object
    {
        sealed class Msg { public long When, Seq; public Action Action; public object Owner, Key; }
        static readonly Stopwatch clock = Stopwatch.StartNew();
        internal static long Now => clock.ElapsedMilliseconds;
        [ThreadStatic] static Looper mine;
        readonly object gate = new object();
        readonly List<Msg> queue = new List<Msg>();
        long seq;
        internal Thread Thread { get; private set; }

        public static Looper MainLooper { get; private set; }
        public static Looper MyLooper() => mine;
        internal static Looper PrepareMain() => mine = MainLooper = new Looper { Thread = System.Threading.Thread.CurrentThread };
        internal bool IsCurrentThread => System.Threading.Thread.CurrentThread == Thread;

        internal void Enqueue(long delayMs, Action action, object owner = null, object key = null)
        {
            lock (gate)
            {
                var m = new Msg { When = Now + Math.Max(0, delayMs), Seq = seq++, Action = action, Owner = owner, Key = key };
                int i = queue.Count;
                while (i > 0 && queue[i - 1].When > m.When) i--;
                queue.Insert(i, m);
                Monitor.PulseAll(gate);
            }
        }

        internal void Remove(object owner, object key)
        {
            lock (gate) queue.RemoveAll(m => m.Owner == owner && (key == null || Equals(m.Key, key)));
        }

        internal void Clear() { lock (gate) queue.Clear(); }

        internal void Loop() { while (true) RunNext(Timeout.Infinite); }

        // Runs the next due message, waiting at most maxWaitMs for one; false when none ran.
        internal bool RunNext(int maxWaitMs)
        {
            Msg m = null;
            long deadline = maxWaitMs < 0 ? long.MaxValue : Now + maxWaitMs;
            lock (gate)
            {
                while (true)
                {
                    long now = Now;
                    if (queue.Count > 0 && queue[0].When <= now) { m = queue[0]; queue.RemoveAt(0); break; }
                    if (now >= deadline) return false;
                    long wait = Math.Min(deadline, queue.Count > 0 ? queue[0].When : long.MaxValue) - now;
                    Monitor.Wait(gate, (int)Math.Min(wait, 1000));
                }
            }
            // An exception thrown by a message is caught and passed to AndroidHost.ReportCrash,
            // and RunNext still returns true. On a device, the exception would leave Looper.loop.
            try { m.Action(); }
            catch (Exception e) { AndroidHost.ReportCrash(e); }
            return true;
        }
    }

    // Routes await continuations and Post/Send from the UI thread back to its looper.
    sealed class LooperSynchronizationContext : SynchronizationContext
    {
        readonly Looper looper;
        public LooperSynchronizationContext(Looper looper) { this.looper = looper; }
        public override void Post(SendOrPostCallback d, object state) => looper.Enqueue(0, () => d(state));
        public override void Send(SendOrPostCallback d, object state)
        {
            if (looper.IsCurrentThread) { d(state); return; }
            using (var done = new ManualResetEventSlim())
            {
                looper.Enqueue(0, () => { try { d(state); } finally { done.Set(); } });
                done.Wait();
            }
        }
        public override SynchronizationContext CreateCopy() => this;
    }

    public partial class Handler : Java.Lang.Object
    {
        /// <summary>
        /// A thread without a looper gets the main looper here. Android's parameterless Handler
        /// constructor throws on such a thread.
        /// </summary>
        public Handler() : this(Looper.MyLooper() ?? AndroidHost.MainLooper) { }
        public Handler(Looper looper) { Looper = looper ?? AndroidHost.MainLooper; }
        public Looper Looper { get; }
        public bool Post(Action action) => PostDelayed(action, 0);
        /// <summary>
        /// Always true here. Android returns false when the looper is quitting and the message is
        /// dropped.
        /// </summary>
        public bool PostDelayed(Action action, long delayMillis) { Looper.Enqueue(delayMillis, action, this, action); return true; }
        public bool Post(Java.Lang.IRunnable r) => PostDelayed(r, 0);
        public bool PostDelayed(Java.Lang.IRunnable r, long delayMillis) { Looper.Enqueue(delayMillis, r.Run, this, r); return true; }
        public void RemoveCallbacks(Action action) => Looper.Remove(this, action);
        public void RemoveCallbacks(Java.Lang.IRunnable r) => Looper.Remove(this, r);
    }
}
