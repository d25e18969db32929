// Stand-in for the support-library views (Android.Support.V4.View/Widget, V7 Toolbar, Design widgets) and Snackbar.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.View
{
    using View = Android.Views.View;

    public static class GravityCompat
    {
        public const int Start = 8388611;
        public const int End = 8388613;
    }

    public abstract class PagerAdapter : Java.Lang.Object
    {
        public const int PositionUnchanged = -1;
        public const int PositionNone = -2;
        internal ViewPager pager;

        public abstract int Count { get; }
        public abstract bool IsViewFromObject(View view, Java.Lang.Object @object);
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => throw new NotSupportedException();
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) { }
        public virtual void StartUpdate(ViewGroup container) { }
        public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object) { }
        public virtual void FinishUpdate(ViewGroup container) { }
        public virtual int GetItemPosition(Java.Lang.Object @object) => PositionUnchanged;
        public void NotifyDataSetChanged() => pager?.DataSetChanged();
    }

    // Holds only the current page: the adapter's page for CurrentItem is instantiated into the pager.
    public class ViewPager : FrameLayout
    {
        PagerAdapter adapter;
        int current, shownPosition = -1;
        Java.Lang.Object shown;

        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position) { Position = position; }
            public int Position { get; }
        }

        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter != null) { Destroy(); adapter.pager = null; }
                adapter = value;
                current = 0;
                if (value != null) { value.pager = this; Populate(); }
            }
        }

        /// <summary>
        /// Stored only: no neighbouring pages are instantiated, whereas the library's pager keeps
        /// this many pages on each side of the current one.
        /// </summary>
        public int OffscreenPageLimit { get; set; } = 1;

        public int CurrentItem { get => current; set => SetCurrentItem(value, true); }

        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (adapter == null || adapter.Count == 0) return;
            item = Math.Max(0, Math.Min(item, adapter.Count - 1));
            if (item == current && shown != null) return;
            current = item;
            Populate();
            PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
        }

        void Destroy()
        {
            if (shown == null) return;
            adapter.StartUpdate(this);
            adapter.DestroyItem(this, shownPosition, shown);
            adapter.FinishUpdate(this);
            shown = null;
            shownPosition = -1;
        }

        void Populate()
        {
            if (adapter == null || adapter.Count == 0 || (shown != null && shownPosition == current)) return;
            adapter.StartUpdate(this);
            if (shown != null) adapter.DestroyItem(this, shownPosition, shown);
            shown = adapter.InstantiateItem(this, current);
            shownPosition = current;
            adapter.SetPrimaryItem(this, current, shown);
            adapter.FinishUpdate(this);
        }

        internal void DataSetChanged()
        {
            if (shown != null && (adapter.GetItemPosition(shown) == PagerAdapter.PositionNone || current >= adapter.Count)) Destroy();
            current = Math.Max(0, Math.Min(current, adapter.Count - 1));
            Populate();
        }
    }
}

namespace Android.Support.V4.Widget
{
    using View = Android.Views.View;

    // The drawer is the last child, shown only while open; opening and closing tell the listeners at once.
    public class DrawerLayout : FrameLayout
    {
        readonly List<IDrawerListener> listeners = new List<IDrawerListener>();
        bool open;

        public DrawerLayout(Context context) : base(context) { }
        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public interface IDrawerListener
        {
            void OnDrawerClosed(View drawerView);
            void OnDrawerOpened(View drawerView);
            void OnDrawerSlide(View drawerView, float slideOffset);
            void OnDrawerStateChanged(int newState);
        }

        View Drawer => ChildCount > 1 ? GetChildAt(ChildCount - 1) : null;

        public override IEnumerable<View> ShownChildren() => open ? base.ShownChildren() : base.ShownChildren().Where(c => c != Drawer);

        public void AddDrawerListener(IDrawerListener listener) => listeners.Add(listener);
        public void RemoveDrawerListener(IDrawerListener listener) => listeners.Remove(listener);

        /// <summary>
        /// Gravity is ignored by all four drawer calls; one drawer is modelled, unlike the library,
        /// which keeps a separate drawer for each edge.
        /// </summary>
        public bool IsDrawerOpen(int gravity) => open;
        public void OpenDrawer(int gravity) => Set(true);
        public void CloseDrawer(int gravity) => Set(false);
        public void CloseDrawers() => Set(false);

        void Set(bool value)
        {
            if (open == value) return;
            open = value;
            var v = Drawer;
            foreach (var l in listeners.ToList())
            {
                l.OnDrawerStateChanged(2);
                // The library reports a series of slide offsets while the drawer animates; here
                // each listener gets one jump straight to the final offset, 1 when opening and 0
                // when closing.
                l.OnDrawerSlide(v, value ? 1f : 0f);
                if (value) l.OnDrawerOpened(v); else l.OnDrawerClosed(v);
                l.OnDrawerStateChanged(0);
            }
        }
    }

    public class SwipeRefreshLayout : FrameLayout
    {
        public SwipeRefreshLayout(Context context) : base(context) { }
        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler Refresh;
        public bool Refreshing { get; set; }

        // The user's pull-to-refresh gesture.
        public void PerformRefresh()
        {
            Refreshing = true;
            Refresh?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace Android.Support.V7.Widget
{
    // The title is shown in a TextView child, as the real toolbar does.
    public class Toolbar : FrameLayout
    {
        TextView titleView;

        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public string Title
        {
            get => titleView?.Text;
            set
            {
                if (titleView == null) { titleView = new TextView(Context); AddView(titleView, 0); }
                titleView.Text = value ?? "";
            }
        }
    }
}

namespace Android.Support.Design.Widget
{
    public class CoordinatorLayout : FrameLayout
    {
        public CoordinatorLayout(Context context) : base(context) { }
        public CoordinatorLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CoordinatorLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CoordinatorLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public class Behavior : Java.Lang.Object
        {
            public Behavior() { }
            public Behavior(Context context, IAttributeSet attrs) { }
            public virtual bool LayoutDependsOn(CoordinatorLayout parent, Java.Lang.Object child, View dependency) => false;
            public virtual bool OnDependentViewChanged(CoordinatorLayout parent, Java.Lang.Object child, View dependency) => false;
        }
    }

    public class AppBarLayout : LinearLayout
    {
        public AppBarLayout(Context context) : base(context) { }
        public AppBarLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<OffsetChangedEventArgs> OffsetChanged;

        public class OffsetChangedEventArgs : EventArgs
        {
            public OffsetChangedEventArgs(AppBarLayout appBarLayout, int verticalOffset) { AppBarLayout = appBarLayout; VerticalOffset = verticalOffset; }
            public AppBarLayout AppBarLayout { get; }
            public int VerticalOffset { get; }
        }

        // A fixed range (px): expanded is offset 0, collapsed is -TotalScrollRange.
        public int TotalScrollRange => 300;
        public int VerticalOffset { get; private set; }

        public void SetExpanded(bool expanded) => SetExpanded(expanded, true);
        /// <summary>
        /// The animate flag is ignored; the offset jumps at once.
        /// </summary>
        public void SetExpanded(bool expanded, bool animate) => ScrollTo(expanded ? 0 : -TotalScrollRange);

        // The user scrolling the bar: any offset from 0 to -TotalScrollRange.
        public void ScrollTo(int verticalOffset)
        {
            VerticalOffset = Math.Max(-TotalScrollRange, Math.Min(0, verticalOffset));
            OffsetChanged?.Invoke(this, new OffsetChangedEventArgs(this, VerticalOffset));
        }

        public class Behavior : CoordinatorLayout.Behavior
        {
            public Behavior() { }
            public Behavior(Context context, IAttributeSet attrs) : base(context, attrs) { }
            /// <summary>
            /// The callback is dropped, so it is never asked whether the bar may be dragged.
            /// </summary>
            public void SetDragCallback(DragCallback callback) { }

            public abstract class DragCallback : Java.Lang.Object
            {
                public abstract bool CanDrag(Java.Lang.Object appBarLayout);
            }
        }
    }

    public class CollapsingToolbarLayout : FrameLayout
    {
        public CollapsingToolbarLayout(Context context) : base(context) { }
        public CollapsingToolbarLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class FloatingActionButton : ImageButton
    {
        public FloatingActionButton(Context context) : base(context) { }
        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    // The error is shown in a TextView added below the field, as the real layout does.
    public class TextInputLayout : LinearLayout
    {
        TextView errorView;
        string error;

        public TextInputLayout(Context context) : base(context) { }
        public TextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>
        /// Stored only: setting Error shows the error and leaves this false, whereas the library
        /// turns error display on by itself when a non-empty error is set.
        /// </summary>
        public bool ErrorEnabled { get; set; }

        public string Error
        {
            get => error;
            set
            {
                error = string.IsNullOrEmpty(value) ? null : value;
                if (error != null && errorView == null) { errorView = new TextView(Context); AddView(errorView); }
                if (errorView == null) return;
                errorView.Text = error ?? "";
                errorView.Visibility = error == null ? ViewStates.Gone : ViewStates.Visible;
            }
        }
    }

    // One snackbar is on screen at a time; its text (and action) is the host's last message. It is dismissed
    // after its duration on the UI looper, by a newer one, by Dismiss() or by pressing its action.
    public class Snackbar : Java.Lang.Object
    {
        public const int LengthIndefinite = -2;
        public const int LengthShort = -1;
        public const int LengthLong = 0;

        readonly View anchor;
        readonly List<Callback> callbacks = new List<Callback>();
        Action<View> action;
        bool dismissed;

        static Snackbar current;

        // The one on screen (none once its activity is gone, e.g. after AndroidHost.Stop).
        public static Snackbar Current
        {
            get { var c = current; return c != null && Android.App.AndroidHost.ActivityOf(c.anchor?.Context)?.IsDestroyed != true ? c : null; }
        }

        Snackbar(View anchor, string text, int duration) { this.anchor = anchor; Text = text; Duration = duration; }

        public static Snackbar Make(View view, string text, int duration) => new Snackbar(view, text, duration);

        public string Text { get; private set; }
        public string ActionText { get; private set; }
        public int Duration { get; set; }
        public bool IsShown => Current == this && !dismissed;

        public Snackbar SetAction(string text, Action<View> listener) { ActionText = text; action = listener; return this; }
        public Snackbar AddCallback(Callback callback) { if (callback != null) callbacks.Add(callback); return this; }

        public void Show()
        {
            var previous = Current;
            if (previous != null && previous != this) previous.Dismissed(Callback.DismissEventConsecutive);
            current = this;
            dismissed = false;
            Android.App.AndroidHost.LastMessage = action != null ? $"{Text} [{ActionText}]" : Text;
            foreach (var c in callbacks.ToList()) c.OnShown(this);
            int ms = Duration == LengthShort ? 1500 : Duration == LengthLong ? 2750 : Duration;
            if (Duration != LengthIndefinite) new Handler().PostDelayed(() => { if (current == this) Dismissed(Callback.DismissEventTimeout); }, ms);
        }

        /// <summary>
        /// Dismissing a snackbar that was never shown still calls its callbacks' OnDismissed once,
        /// as dismissed starts false, whereas the library's manager ignores a dismissal of one that
        /// is neither current nor queued.
        /// </summary>
        public void Dismiss() => Dismissed(Callback.DismissEventManual);

        // The user pressing the action button.
        public bool PerformAction()
        {
            if (action == null || !IsShown) return false;
            action(anchor);
            Dismissed(Callback.DismissEventAction);
            return true;
        }

        void Dismissed(int evt)
        {
            if (dismissed) return;
            dismissed = true;
            if (current == this) current = null;
            foreach (var c in callbacks.ToList()) c.OnDismissed(this, evt);
        }

        public class Callback : Java.Lang.Object
        {
            public const int DismissEventSwipe = 0;
            public const int DismissEventAction = 1;
            public const int DismissEventTimeout = 2;
            public const int DismissEventManual = 3;
            public const int DismissEventConsecutive = 4;

            public virtual void OnDismissed(Snackbar transientBottomBar, int @event) { }
            public virtual void OnShown(Snackbar sb) { }
        }
    }
}
