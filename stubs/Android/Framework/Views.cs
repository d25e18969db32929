// Stand-in for Mono.Android's Android.Views: View and ViewGroup (state kept, handlers fired, children walked), LayoutInflater (builds views from Resources/layout XML), Window, IMenuItem, display.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
    public enum DrawingCacheQuality { Auto = 0, Low = 0x80000, High = 0x100000 }

    public interface IViewParent : IJavaObject
    {
        IViewParent Parent { get; }
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }
    }

    // A menu item the host (or the action bar stand-in) hands to OnOptionsItemSelected, e.g. Android.Resource.Id.Home for "up".
    public partial class MenuItem : Java.Lang.Object, IMenuItem
    {
        public MenuItem(int itemId) { ItemId = itemId; }
        public int ItemId { get; }
    }

    public partial class InflateException : AndroidRuntimeException
    {
        public InflateException(string message, Exception cause = null) : base(message, cause) { }
    }

    public partial class ContextThemeWrapper : ContextWrapper
    {
        /// <summary>
        /// The theme resource is ignored, so no theme attributes apply, unlike Android, which wraps
        /// the context with that theme.
        /// </summary>
        public ContextThemeWrapper(Context baseContext, int themeResId) : base(baseContext) { }
        protected ContextThemeWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public partial class View : Java.Lang.Object
    {
        public interface IOnClickListener : IJavaObject { void OnClick(View v); }
        public interface IOnLongClickListener : IJavaObject { bool OnLongClick(View v); }
        public partial class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }

        IOnClickListener clickListener;
        IOnLongClickListener longClickListener;
        ViewStates visibility;
        float y;

        public View(Context context) { Context = context; }
        public View(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context)
        {
            if (!(attrs is XmlAttributeSet a)) return;
            var id = a.Get("id");
            if (id != null) Id = ResourceTable.IdOfReference(id);
            switch (a.Get("visibility")) { case "invisible": visibility = ViewStates.Invisible; break; case "gone": visibility = ViewStates.Gone; break; }
            if (a.Get("enabled") == "false") Enabled = false;
            if (a.Get("clickable") is string c) Clickable = c == "true";
            if (a.Get("focusable") is string f) Focusable = f == "true";
            if (a.Get("tag") is string tag) Tag = ResourceTable.Resolve(tag);
            // Only @-references are loaded, so a literal color such as #ff0000 gives no
            // background, unlike Android; a drawable that is not found is swallowed here, where
            // Android fails the inflation.
            if (a.Get("background") is string bg && bg.StartsWith("@") && ResourceTable.IdOfReference(bg) is int bgId && bgId != 0)
                try { Background = Resources.GetDrawable(bgId); } catch (Resources.NotFoundException) { }
        }
        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; }
        public Resources Resources => Context?.Resources ?? Resources.Instance;
        public virtual int Id { get; set; } = -1;
        public Java.Lang.Object Tag { get; set; }
        public virtual ViewStates Visibility { get => visibility; set => visibility = value; }
        public virtual bool Enabled { get; set; } = true;
        public bool Clickable { get; set; }
        public virtual bool Focusable { get; set; }
        public bool Selected { get; set; }
        public float Alpha { get; set; } = 1f;
        public float Elevation { get; set; }
        public bool DrawingCacheEnabled { get; set; }
        public DrawingCacheQuality DrawingCacheQuality { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public IViewParent Parent { get; internal set; }
        public Drawable Background { get; set; }
        public Animations.Animation Animation { get; private set; }
        // Nothing is laid out: sizes are the fixed ones from the layout params (0 for match/wrap).
        public int MeasuredHeight => Math.Max(0, LayoutParameters?.Height ?? 0);
        public float GetY() => y;
        public void SetY(float value) => y = value;

        public View RootView { get { var v = this; while (v.Parent is View p) v = p; return v; } }
        internal Window Window => (RootView as DecorView)?.Window;
        public IBinder WindowToken => Window?.Token;
        public bool IsShown { get { for (View v = this; v != null; v = v.Parent as View) if (v.Visibility != ViewStates.Visible) return false; return Window != null; } }

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;

        public void SetOnClickListener(IOnClickListener l) { clickListener = l; if (l != null) Clickable = true; }
        public void SetOnLongClickListener(IOnLongClickListener l) => longClickListener = l;
        internal bool HasClickHandler => clickListener != null || Click != null;
        internal bool HasLongClickHandler => longClickListener != null || LongClick != null;

        public virtual bool PerformClick()
        {
            bool handled = false;
            if (clickListener != null) { clickListener.OnClick(this); handled = true; }
            if (Click != null) { Click(this, EventArgs.Empty); handled = true; }
            return handled;
        }

        public virtual bool PerformLongClick()
        {
            if (longClickListener != null && longClickListener.OnLongClick(this)) return true;
            if (LongClick == null) return false;
            var e = new LongClickEventArgs(true);
            LongClick(this, e);
            return e.Handled;
        }

        // A tap as the user would do it: the view itself if it handles clicks, else the nearest ancestor that does
        // (or the list/tab strip the tapped row belongs to). False when nothing takes it.
        internal bool Tap(bool longPress)
        {
            for (View v = this; v != null; v = v.Parent as View)
            {
                if (longPress ? v.HasLongClickHandler : (v.HasClickHandler || v.Clickable)) return v.Enabled && (longPress ? v.PerformLongClick() : v.PerformClick() | true);
                if (!longPress && v.Parent is ViewGroup g && g.OnChildTapped(v)) return true;
            }
            return false;
        }

        public View FindViewById(int id) => id == -1 ? null : FindViewTraversal(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
        internal virtual View FindViewTraversal(int id) => id == Id ? this : null;

        public bool RequestFocus()
        {
            if (!Focusable || Window == null) return false;
            Window.CurrentFocus = this;
            return true;
        }
        public void ClearFocus() { if (Window != null && Window.CurrentFocus == this) Window.CurrentFocus = null; }

        public void StartAnimation(Animations.Animation animation) { Animation = animation; animation?.Start(); }

        public bool Post(Action action) => AndroidHost.MainHandler.Post(action);
        public bool PostDelayed(Action action, long delayMillis) => AndroidHost.MainHandler.PostDelayed(action, delayMillis);
        public bool RemoveCallbacks(Action action) { AndroidHost.MainHandler.RemoveCallbacks(action); return true; }

        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);
        public void SetBackgroundDrawable(Drawable d) => Background = d;
        /// <summary>
        /// Padding is dropped here, unlike Android, which stores it and uses it when measuring and
        /// drawing.
        /// </summary>
        public virtual void SetPadding(int left, int top, int right, int bottom) { }
        public void Invalidate() { }

        protected virtual void OnFinishInflate() { }
        internal void FinishInflate() => OnFinishInflate();
        protected virtual bool FitSystemWindows(Rect insets) => false;
        public virtual WindowInsets ComputeSystemWindowInsets(WindowInsets insets, Rect outLocalInsets) => insets;
        public virtual WindowInsets OnApplyWindowInsets(WindowInsets insets) => insets;

        // Stand-in: what the screen dump shows after the class name (text, image, state). Views may override to add theirs.
        public virtual string ScreenDescription() => Enabled ? "" : " (disabled)";

        public override string ToString() => GetType().Name + (Id > 0 && ResourceTable.IdName(Id) is string n ? " " + n : "");
    }

    public partial class ViewGroup : View, IViewParent
    {
        public partial class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1, FillParent = -1, WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            /// <summary>
            /// A null source gives wrap_content for both sides here, where Android throws on a null
            /// source.
            /// </summary>
            public LayoutParams(LayoutParams source) { Width = source?.Width ?? WrapContent; Height = source?.Height ?? WrapContent; }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public partial class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                if (source is MarginLayoutParams m) SetMargins(m.LeftMargin, m.TopMargin, m.RightMargin, m.BottomMargin);
            }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
        }

        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
        public int IndexOfChild(View child) => children.IndexOf(child);
        IViewParent IViewParent.Parent => Parent;

        public void AddView(View child) => AddView(child, -1, child.LayoutParameters ?? GenerateDefaultLayoutParams());
        public void AddView(View child, int index) => AddView(child, index, child.LayoutParameters ?? GenerateDefaultLayoutParams());
        public void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);
        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            if (child.Parent != null) throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.LayoutParameters = @params ?? GenerateDefaultLayoutParams();
            child.Parent = this;
            // An index past the end appends the child here; Android throws
            // IndexOutOfBoundsException for it.
            if (index < 0 || index > children.Count) index = children.Count;
            children.Insert(index, child);
            OnViewAdded(child);
        }

        public virtual void RemoveView(View view) { if (children.Remove(view)) Detach(view); }
        public virtual void RemoveAllViews() { var old = children.ToList(); children.Clear(); foreach (var v in old) Detach(v); }
        void Detach(View v)
        {
            if (v.Window is Window w && w.CurrentFocus != null && (w.CurrentFocus == v || IsAncestor(v, w.CurrentFocus))) w.CurrentFocus = null;
            v.Parent = null;
        }
        static bool IsAncestor(View a, View v) { for (var p = v.Parent as View; p != null; p = p.Parent as View) if (p == a) return true; return false; }

        public virtual void OnViewAdded(View child) { }

        protected virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        // The params a child inflated from XML gets in this parent: the default kind, sized and margined from layout_* attributes.
        public virtual LayoutParams GenerateLayoutParams(IAttributeSet attrs)
        {
            var lp = GenerateDefaultLayoutParams();
            if (!(attrs is XmlAttributeSet a)) return lp;
            int Dim(string v, int def) => v == "match_parent" || v == "fill_parent" ? LayoutParams.MatchParent : v == "wrap_content" ? LayoutParams.WrapContent
                : v == null ? def : (int)Math.Round(ResourceTable.DimensionPx(ResourceTable.Resolve(v)));
            // A missing layout_width or layout_height keeps the default params' size here, where
            // Android throws because both attributes are required.
            lp.Width = Dim(a.Get("layout_width"), lp.Width);
            lp.Height = Dim(a.Get("layout_height"), lp.Height);
            if (lp is MarginLayoutParams m)
            {
                int all = Dim(a.Get("layout_margin"), 0);
                m.SetMargins(Dim(a.Get("layout_marginLeft") ?? a.Get("layout_marginStart"), all), Dim(a.Get("layout_marginTop"), all),
                    Dim(a.Get("layout_marginRight") ?? a.Get("layout_marginEnd"), all), Dim(a.Get("layout_marginBottom"), all));
            }
            return lp;
        }

        internal override View FindViewTraversal(int id)
        {
            if (id == Id) return this;
            foreach (var c in children) { var v = c.FindViewTraversal(id); if (v != null) return v; }
            return null;
        }

        // Stand-in: the children the screen shows (visible ones); a drawer or pager may narrow this.
        public virtual IEnumerable<View> ShownChildren() => children.Where(c => c.Visibility == ViewStates.Visible);
        internal IReadOnlyList<View> Children => children;
        // A row of a list or a tab indicator tapped without a click handler of its own.
        internal virtual bool OnChildTapped(View child) => false;
    }

    // The root of a window: holds the content frame (Android.Resource.Id.Content).
    public sealed partial class DecorView : Android.Widget.FrameLayout
    {
        internal DecorView(Context context, Window window) : base(context) { Window = window; }
        internal new Window Window { get; }
    }

    public partial class ViewStub : View
    {
        public ViewStub(Context context) : base(context) { Visibility = ViewStates.Gone; }
        public ViewStub(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            base.Visibility = ViewStates.Gone;
            if (attrs is XmlAttributeSet a)
            {
                if (a.Get("layout") is string l) LayoutResource = ResourceTable.IdOfReference(l);
                if (a.Get("inflatedId") is string i) InflatedId = ResourceTable.IdOfReference(i);
            }
        }
        public int LayoutResource { get; set; }
        public int InflatedId { get; set; } = -1;
        public override ViewStates Visibility { get => base.Visibility; set { base.Visibility = value; if (value != ViewStates.Gone && Parent != null) Inflate(); } }
        public View Inflate()
        {
            var parent = Parent as ViewGroup ?? throw new InvalidOperationException("ViewStub must have a non-null ViewGroup viewParent");
            var view = LayoutInflater.From(Context).Inflate(LayoutResource, parent, false);
            if (InflatedId != -1) view.Id = InflatedId;
            int index = parent.IndexOfChild(this);
            parent.RemoveView(this);
            parent.AddView(view, index, LayoutParameters);
            return view;
        }
    }

    // Builds views from Resources/layout/<name>.xml: framework views by simple name (Android.Widget/Android.Views), others by full name
    // (Java package names map to the C# namespace, e.g. android.support.v7.widget.RecyclerView), through their (Context, IAttributeSet) constructor.
    public partial class LayoutInflater : Java.Lang.Object
    {
        LayoutInflater(Context context) { Context = context; }
        public Context Context { get; }
        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var xml = ResourceTable.Layout(resource);
            try
            {
                if (xml.Name.LocalName == "merge")
                {
                    if (root == null || !attachToRoot) throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                    InflateChildren(xml, root);
                    return root;
                }
                var attrs = new XmlAttributeSet(xml);
                var view = CreateViewTree(xml, attrs);
                if (root == null) return view;
                var lp = root.GenerateLayoutParams(attrs);
                if (attachToRoot) { root.AddView(view, lp); return root; }
                view.LayoutParameters = lp;
                return view;
            }
            catch (InflateException) { throw; }
            catch (Exception e)
            {
                var inner = e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e;
                if (inner is InflateException) throw inner;
                throw new InflateException($"Error inflating layout/{ResourceTable.NameOf(resource)}: {inner.Message}", inner);
            }
        }

        View CreateViewTree(XElement xml, XmlAttributeSet attrs)
        {
            var view = CreateView(xml.Name.LocalName == "view" ? attrs.Get("class") : xml.Name.LocalName, attrs);
            if (xml.HasElements)
            {
                if (!(view is ViewGroup g)) throw new InflateException($"<{xml.Name.LocalName}> is not a ViewGroup but has children");
                InflateChildren(xml, g);
            }
            view.FinishInflate();
            return view;
        }

        void InflateChildren(XElement xml, ViewGroup parent)
        {
            foreach (var child in xml.Elements())
            {
                var name = child.Name.LocalName;
                // Android makes the enclosing view request focus for a requestFocus tag; here the
                // tag is skipped.
                if (name == "requestFocus") continue;
                var attrs = new XmlAttributeSet(child);
                if (name == "include")
                {
                    var included = ResourceTable.Layout(ResourceTable.IdOfReference(attrs.Get("layout")));
                    if (included.Name.LocalName == "merge") { InflateChildren(included, parent); continue; }
                    var inclAttrs = new XmlAttributeSet(included);
                    var v = CreateViewTree(included, inclAttrs);
                    if (attrs.Get("id") is string id) v.Id = ResourceTable.IdOfReference(id);
                    switch (attrs.Get("visibility")) { case "visible": v.Visibility = ViewStates.Visible; break; case "invisible": v.Visibility = ViewStates.Invisible; break; case "gone": v.Visibility = ViewStates.Gone; break; }
                    parent.AddView(v, parent.GenerateLayoutParams(attrs.Get("layout_width") != null ? attrs : inclAttrs));
                    continue;
                }
                var view = CreateViewTree(child, attrs);
                parent.AddView(view, parent.GenerateLayoutParams(attrs));
            }
        }

        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

        View CreateView(string name, XmlAttributeSet attrs)
        {
            var type = ViewType(name) ?? throw new InflateException($"Binary XML: Error inflating class {name}: no such view type");
            var ctor = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Context), typeof(IAttributeSet) }, null);
            if (ctor != null) return (View)ctor.Invoke(new object[] { Context, attrs });
            // A view without a (Context, IAttributeSet) constructor is built through its (Context)
            // constructor and loses its XML attributes; Android fails the inflation instead.
            ctor = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Context) }, null)
                   ?? throw new InflateException($"{type.FullName} has no (Context, IAttributeSet) constructor");
            return (View)ctor.Invoke(new object[] { Context });
        }

        internal static Type ViewType(string name)
        {
            lock (typeCache)
            {
                if (typeCache.TryGetValue(name, out var t)) return t;
                var own = typeof(View).Assembly;
                var app = AndroidHost.AppAssembly;
                if (!name.Contains("."))
                    t = own.GetType("Android.Widget." + name) ?? own.GetType("Android.Views." + name) ?? own.GetType("Android.Webkit." + name);
                else
                {
                    var csName = string.Join(".", name.Split('.').Select(s => s.Length > 0 ? char.ToUpperInvariant(s[0]) + s.Substring(1) : s));
                    var last = name.Substring(name.LastIndexOf('.') + 1);
                    t = app?.GetType(name) ?? own.GetType(name) ?? app?.GetType(csName) ?? own.GetType(csName)
                        ?? AndroidHost.TypesOf(own).Concat(app == null ? Type.EmptyTypes : AndroidHost.TypesOf(app))
                            .FirstOrDefault(x => x.Name == last && typeof(View).IsAssignableFrom(x));
                }
                if (t != null && !typeof(View).IsAssignableFrom(t)) t = null;
                return typeCache[name] = t;
            }
        }
    }

    [Flags] public enum WindowManagerFlags { Fullscreen = 0x400, KeepScreenOn = 0x80, TranslucentStatus = 0x4000000, TranslucentNavigation = 0x8000000, DrawsSystemBarBackgrounds = int.MinValue }
    public enum WindowFeatures { NoTitle = 1, ActionBar = 8, ActionBarOverlay = 9 }
    [Flags] public enum SoftInput { StateUnspecified = 0, StateUnchanged = 1, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, AdjustResize = 0x10, AdjustPan = 0x20, AdjustNothing = 0x30 }

    public partial class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
        public int X { get; set; }
        public int Y { get; set; }
        public WindowManagerFlags Flags { get; set; }
    }

    public partial class WindowInsets : Java.Lang.Object
    {
        public WindowInsets(int left, int top, int right, int bottom) { SystemWindowInsetLeft = left; SystemWindowInsetTop = top; SystemWindowInsetRight = right; SystemWindowInsetBottom = bottom; }
        public int SystemWindowInsetLeft { get; }
        public int SystemWindowInsetTop { get; }
        public int SystemWindowInsetRight { get; }
        public int SystemWindowInsetBottom { get; }
        public WindowInsets ReplaceSystemWindowInsets(int left, int top, int right, int bottom) => new WindowInsets(left, top, right, bottom);
    }

    // The window of an activity or dialog: a DecorView whose content frame gets the content view.
    public partial class Window : Java.Lang.Object
    {
        public Window(Context context)
        {
            Context = context;
            DecorView = new DecorView(context, this);
            var content = new Android.Widget.FrameLayout(context) { Id = Android.Resource.Id.Content };
            ((ViewGroup)DecorView).AddView(content, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
            ContentParent = content;
        }
        public Context Context { get; }
        public View DecorView { get; }
        ViewGroup ContentParent { get; }
        internal IBinder Token { get; } = new Android.OS.Binder();
        public View CurrentFocus { get; internal set; }
        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();
        public Color StatusBarColor { get; set; }

        public void AddFlags(WindowManagerFlags flags) => Attributes.Flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => Attributes.Flags &= ~flags;
        public void SetStatusBarColor(Color color) => StatusBarColor = color;
        /// <summary>
        /// Every feature is accepted and none is applied; Android returns whether the feature is
        /// supported and throws if called after content was added.
        /// </summary>
        public bool RequestFeature(WindowFeatures featureId) => true;
        public View FindViewById(int id) => DecorView.FindViewById(id);
        public void SetContentView(int layoutResID) { ContentParent.RemoveAllViews(); LayoutInflater.From(Context).Inflate(layoutResID, ContentParent, true); }
        /// <summary>
        /// The view's own layout params are kept here; Android's setContentView(View) always gives
        /// it match_parent on both sides.
        /// </summary>
        public void SetContentView(View view) { ContentParent.RemoveAllViews(); if (view != null) ContentParent.AddView(view, view.LayoutParameters ?? new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent)); }
    }

    public interface IWindowManager : IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    sealed class WindowManagerImpl : Java.Lang.Object, IWindowManager
    {
        internal static readonly WindowManagerImpl Instance = new WindowManagerImpl();
        public Display DefaultDisplay { get; } = new Display();
    }

    public partial class Display : Java.Lang.Object
    {
        static DisplayMetrics M => Resources.Instance.DisplayMetrics;
        public void GetSize(Point outSize) { outSize.X = M.WidthPixels; outSize.Y = M.HeightPixels; }
        public void GetMetrics(DisplayMetrics outMetrics) => Copy(outMetrics);
        /// <summary>
        /// Real metrics equal the plain ones here, where Android's real metrics also cover the
        /// system bar areas.
        /// </summary>
        public void GetRealMetrics(DisplayMetrics outMetrics) => Copy(outMetrics);
        static void Copy(DisplayMetrics o)
        {
            o.Density = M.Density; o.ScaledDensity = M.ScaledDensity; o.DensityDpi = M.DensityDpi;
            o.WidthPixels = M.WidthPixels; o.HeightPixels = M.HeightPixels;
        }
    }
}
