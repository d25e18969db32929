// Stand-in for the Android support library v4 fragments (Android.Support.V4.App): FragmentActivity, Fragment,
// DialogFragment, FragmentManager/FragmentTransaction with a back stack, FragmentStatePagerAdapter, NotificationCompat.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public class FragmentActivity : Activity
    {
        FragmentManager fm;
        internal bool resumed, destroyed;

        public FragmentManager SupportFragmentManager => fm ?? (fm = new FragmentManager(this));

        public virtual void OnAttachFragment(Fragment fragment) { }

        protected override void OnResume() { base.OnResume(); resumed = true; fm?.DispatchState(); }
        protected override void OnPause() { resumed = false; fm?.DispatchState(); base.OnPause(); }
        protected override void OnDestroy() { destroyed = true; fm?.DispatchState(); base.OnDestroy(); }

        // Back pops the fragment back stack before the activity itself goes back.
        public override void OnBackPressed()
        {
            if (fm != null && fm.PopBackStackImmediate()) return;
            base.OnBackPressed();
        }
    }

    public class Fragment : Java.Lang.Object
    {
        internal int state;                 // 0 none, 1 created, 2 view created and started, 3 resumed
        internal int containerId;
        internal ViewGroup containerView;   // set when a pager adds the fragment into itself
        internal FragmentManager childFragmentManager;

        public FragmentActivity Activity { get; internal set; }
        public Context Context => Activity;
        public Resources Resources => Activity?.Resources;
        public FragmentManager FragmentManager { get; internal set; }
        public Bundle Arguments { get; set; }
        public View View { get; internal set; }
        public string Tag { get; internal set; }
        public bool IsAdded => FragmentManager != null && FragmentManager.added.Contains(this);
        // The fragments nested in this one follow its state.
        public FragmentManager ChildFragmentManager => childFragmentManager ?? (childFragmentManager = new FragmentManager(Activity, this));

        public string GetString(int resId) => Resources.GetString(resId);
        public void StartActivity(Intent intent) => Activity.StartActivity(intent);

        public virtual void OnAttach(Context context) { if (context is Activity a) OnAttach(a); }
        public virtual void OnAttach(Activity activity) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnSaveInstanceState(Bundle outState) { }

        internal virtual void PrepareView() { }
        internal virtual void PlaceView(View view, ViewGroup container)
        {
            if (view == null) return;
            // Logs and skips the view here, where the support library throws an
            // IllegalArgumentException for a container id that finds no view.
            if (container == null)
            {
                Console.Error.WriteLine($"[stand-in] {GetType().Name}: no container view for id {containerId}; its view is not shown.");
                return;
            }
            (view.Parent as ViewGroup)?.RemoveView(view);
            container.AddView(view);
        }
    }

    public class DialogFragment : Fragment
    {
        bool dismissing, dismissed;

        public Dialog Dialog { get; private set; }
        public bool ShowsDialog { get; set; } = true;
        public bool Cancelable { get; set; } = true;

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);

        public void Show(FragmentManager manager, string tag) { dismissed = false; manager.BeginTransaction().Add(this, tag).Commit(); }

        // As on Android: the dialog closes at once, the fragment is removed by a transaction on the looper.
        public virtual void Dismiss()
        {
            if (dismissed) return;
            dismissed = true;
            CloseDialog();
            FragmentManager?.BeginTransaction().Remove(this).Commit();
        }

        void CloseDialog()
        {
            var d = Dialog;
            if (d == null || dismissing) return;
            dismissing = true;
            try { d.Dismiss(); } finally { dismissing = false; }
        }

        internal override void PrepareView()
        {
            if (!ShowsDialog) return;
            var d = Dialog = OnCreateDialog(null);
            d.SetCancelable(Cancelable);
            // The user closing the dialog (back) removes the fragment too.
            d.DismissEvent += (s, e) => { if (Dialog == d && !dismissing) Dismiss(); };
        }

        internal override void PlaceView(View view, ViewGroup container)
        {
            if (!ShowsDialog) { base.PlaceView(view, container); return; }
            if (view != null) Dialog?.SetContentView(view);
        }

        public override void OnStart() { base.OnStart(); Dialog?.Show(); }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            CloseDialog();
            Dialog = null;
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        public const int PopBackStackInclusive = 1;

        public interface IOnBackStackChangedListener { void OnBackStackChanged(); }

        internal readonly FragmentActivity activity;
        readonly Fragment parent;
        internal readonly List<Fragment> added = new List<Fragment>();
        readonly List<FragmentTransaction> stack = new List<FragmentTransaction>();
        readonly List<IOnBackStackChangedListener> listeners = new List<IOnBackStackChangedListener>();
        readonly Queue<Action> pending = new Queue<Action>();
        bool scheduled, executing;

        internal FragmentManager(FragmentActivity activity, Fragment parent = null) { this.activity = activity; this.parent = parent; }

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
        public int BackStackEntryCount => stack.Count;
        public IList<Fragment> Fragments => added.ToList();

        public Fragment FindFragmentById(int id) => added.LastOrDefault(f => f.containerId == id && id != 0)
            ?? stack.SelectMany(t => t.ops).Select(o => o.fragment).LastOrDefault(f => f.containerId == id && id != 0 && f.state > 0);

        public Fragment FindFragmentByTag(string tag) => tag == null ? null : added.LastOrDefault(f => f.Tag == tag)
            ?? stack.SelectMany(t => t.ops).Select(o => o.fragment).LastOrDefault(f => f.Tag == tag && f.state > 0);

        public void AddOnBackStackChangedListener(IOnBackStackChangedListener listener) => listeners.Add(listener);
        public void RemoveOnBackStackChangedListener(IOnBackStackChangedListener listener) => listeners.Remove(listener);

        public void PopBackStack() => Enqueue(() => Pop(null, 0));
        public void PopBackStack(string name, int flags) => Enqueue(() => Pop(name, flags));
        public bool PopBackStackImmediate() { ExecutePendingTransactions(); return Pop(null, 0); }

        // Transactions run on the UI looper, as on Android; this runs the queued ones at once.
        public bool ExecutePendingTransactions()
        {
            if (executing) return false;
            bool any = false;
            executing = true;
            try
            {
                while (true)
                {
                    Action next;
                    lock (pending) { if (pending.Count == 0) break; next = pending.Dequeue(); }
                    next();
                    any = true;
                }
            }
            finally { executing = false; }
            return any;
        }

        internal void Enqueue(Action action)
        {
            lock (pending)
            {
                pending.Enqueue(action);
                if (scheduled) return;
                scheduled = true;
            }
            new Handler().PostDelayed(() => { lock (pending) scheduled = false; ExecutePendingTransactions(); }, 0);
        }

        /// <summary>
        /// Only the activity's resume, pause and destroy reach fragments here: its stop is not
        /// passed on, and dropping below state 2 runs OnStop and OnDestroyView together, whereas
        /// the support library stops fragments with the activity and keeps their views until they
        /// are removed or destroyed.
        /// </summary>
        int Target => Math.Min(parent?.state ?? 3, activity.destroyed ? 0 : activity.resumed ? 3 : 2);

        internal void DispatchState() { foreach (var f in added.ToList()) MoveTo(f, Target); }

        internal void Run(FragmentTransaction t)
        {
            foreach (var op in t.ops)
            {
                var f = op.fragment;
                if (op.cmd == 3) { Detach(f, t.addToBackStack); continue; }
                if (op.cmd == 2)
                {
                    op.removed = added.Where(x => x != f && x.containerId == op.containerId && x.containerView == op.containerView).ToList();
                    foreach (var old in op.removed) Detach(old, t.addToBackStack);
                }
                Attach(f, op.containerId, op.containerView, op.tag);
            }
            if (t.addToBackStack) { stack.Add(t); Changed(); }
        }

        void Attach(Fragment f, int containerId, ViewGroup containerView, string tag)
        {
            // A fragment already added to the same container is left as it is, so adding it twice
            // is quietly ignored; the support library throws an IllegalStateException for that.
            if (added.Contains(f))
            {
                if (f.containerId == containerId && f.containerView == containerView) return;
                MoveTo(f, Math.Min(f.state, 1));        // moving to another container: its view is made again
                added.Remove(f);
            }
            f.containerId = containerId;
            f.containerView = containerView;
            if (tag != null) f.Tag = tag;
            f.FragmentManager = this;
            added.Add(f);
            MoveTo(f, Target);
        }

        void Detach(Fragment f, bool keep)
        {
            added.Remove(f);
            MoveTo(f, keep ? 1 : 0);
        }

        bool Pop(string name, int flags)
        {
            int from;
            if (name == null) from = (flags & PopBackStackInclusive) != 0 ? 0 : stack.Count - 1;
            else
            {
                from = stack.FindLastIndex(t => t.name == name);
                if (from < 0) return false;
                if ((flags & PopBackStackInclusive) == 0) from++;
            }
            if (from < 0 || from >= stack.Count) return false;
            while (stack.Count > from)
            {
                var t = stack[stack.Count - 1];
                stack.RemoveAt(stack.Count - 1);
                for (int i = t.ops.Count - 1; i >= 0; i--)
                {
                    var op = t.ops[i];
                    if (op.cmd == 3) { Attach(op.fragment, op.fragment.containerId, op.fragment.containerView, null); continue; }
                    Detach(op.fragment, false);
                    if (op.removed != null) foreach (var old in op.removed) Attach(old, old.containerId, old.containerView, null);
                }
            }
            Changed();
            return true;
        }

        void Changed() { foreach (var l in listeners.ToList()) l.OnBackStackChanged(); }

        // Runs the fragment lifecycle up or down to the target state.
        internal void MoveTo(Fragment f, int target)
        {
            if (f.state < 1 && target >= 1)
            {
                f.Activity = activity;
                f.FragmentManager = this;
                f.state = 1;
                f.OnAttach((Context)activity);
                activity.OnAttachFragment(f);
                // Saved state is never passed here: OnCreate, OnCreateView and OnActivityCreated
                // always get null and OnSaveInstanceState is never called, unlike the support
                // library, which hands back the saved bundle when the activity is recreated.
                f.OnCreate(null);
            }
            if (f.state == 1 && target >= 2)
            {
                var container = f.containerView ?? (f.containerId != 0 ? activity.FindViewById(f.containerId) as ViewGroup : null);
                f.PrepareView();
                var view = f.OnCreateView(LayoutInflater.From(activity), f is DialogFragment d && d.ShowsDialog ? null : container, null);
                f.View = view;
                f.PlaceView(view, container);
                f.state = 2;
                f.OnActivityCreated(null);
                f.OnStart();
            }
            if (f.state == 2 && target >= 3) { f.state = 3; f.OnResume(); }
            if (f.state == 3 && target < 3) { f.state = 2; f.OnPause(); }
            if (f.state == 2 && target < 2)
            {
                f.state = 1;
                f.OnStop();
                f.OnDestroyView();
                var v = f.View;
                if (!(f is DialogFragment df && df.ShowsDialog)) (v?.Parent as ViewGroup)?.RemoveView(v);
                f.View = null;
            }
            if (f.state == 1 && target < 1)
            {
                f.state = 0;
                f.OnDestroy();
                f.OnDetach();
                f.Activity = null;
            }
            f.childFragmentManager?.DispatchState();
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        internal class Op { public int cmd; public Fragment fragment; public int containerId; public ViewGroup containerView; public string tag; public List<Fragment> removed; }

        readonly FragmentManager fm;
        internal readonly List<Op> ops = new List<Op>();
        internal bool addToBackStack;
        internal string name;
        bool committed;

        internal FragmentTransaction(FragmentManager fm) { this.fm = fm; }

        FragmentTransaction Do(int cmd, int id, ViewGroup container, Fragment f, string tag)
        {
            ops.Add(new Op { cmd = cmd, fragment = f, containerId = id, containerView = container, tag = tag });
            return this;
        }

        public FragmentTransaction Add(Fragment fragment, string tag) => Do(1, 0, null, fragment, tag);
        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Do(1, containerViewId, null, fragment, null);
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Do(1, containerViewId, null, fragment, tag);
        internal FragmentTransaction Add(ViewGroup container, Fragment fragment) => Do(1, container.Id, container, fragment, null);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Do(2, containerViewId, null, fragment, null);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => Do(2, containerViewId, null, fragment, tag);
        public FragmentTransaction Remove(Fragment fragment) => Do(3, fragment.containerId, fragment.containerView, fragment, null);

        public FragmentTransaction AddToBackStack(string name) { addToBackStack = true; this.name = name; return this; }

        /// <summary>
        /// Unlike the support library, a commit after the activity saved its state does not throw,
        /// and the result is always 0 rather than the back stack entry's index, or a negative value
        /// without AddToBackStack.
        /// </summary>
        public int Commit()
        {
            if (committed) throw new InvalidOperationException("commit already called");
            committed = true;
            fm.Enqueue(() => fm.Run(this));
            return 0;
        }

        /// <summary>
        /// No checks here: the support library's CommitNow throws when the transaction was already
        /// committed or is added to the back stack.
        /// </summary>
        public void CommitNow() { committed = true; fm.Run(this); }
    }

    public abstract class FragmentStatePagerAdapter : V4.View.PagerAdapter
    {
        readonly FragmentManager fm;
        FragmentTransaction tx;

        protected FragmentStatePagerAdapter(FragmentManager fm) { this.fm = fm; }

        public abstract Fragment GetItem(int position);

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var f = GetItem(position);
            (tx ?? (tx = fm.BeginTransaction())).Add(container, f);
            return f;
        }

        /// <summary>
        /// The removed fragment's state is not saved here; the real adapter keeps it and gives it
        /// to the page's next fragment.
        /// </summary>
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
            => (tx ?? (tx = fm.BeginTransaction())).Remove((Fragment)@object);

        public override void FinishUpdate(ViewGroup container) { var t = tx; tx = null; t?.CommitNow(); }

        public override bool IsViewFromObject(View view, Java.Lang.Object @object) => ((Fragment)@object).View == view;
    }

    public class NotificationCompat
    {
        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            int smallIcon, color;
            string title, text, channelId;
            bool autoCancel, groupSummary, colorized;
            PendingIntent contentIntent;

            public Builder(Context context) { this.context = context; }
            public Builder(Context context, string channelId) { this.context = context; this.channelId = channelId; }

            public Builder SetSmallIcon(int icon) { smallIcon = icon; return this; }
            public Builder SetContentTitle(string title) { this.title = title; return this; }
            public Builder SetContentText(string text) { this.text = text; return this; }
            public Builder SetAutoCancel(bool autoCancel) { this.autoCancel = autoCancel; return this; }
            public Builder SetGroupSummary(bool isGroupSummary) { groupSummary = isGroupSummary; return this; }
            public Builder SetColor(int argb) { color = argb; return this; }
            public Builder SetColorized(bool colorize) { colorized = colorize; return this; }
            public Builder SetContentIntent(PendingIntent intent) { contentIntent = intent; return this; }
            public Builder SetChannelId(string channelId) { this.channelId = channelId; return this; }

            /// <summary>
            /// The context, group summary and colorized flags are dropped; the real builder carries
            /// them into the notification.
            /// </summary>
            public Notification Build() => new Notification
            {
                Title = title, Text = text, SmallIcon = smallIcon, ContentIntent = contentIntent,
                AutoCancel = autoCancel, Color = color, ChannelId = channelId,
            };
        }
    }
}
