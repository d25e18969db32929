// Stand-in for Mono.Android's Android.Widget layouts and containers: FrameLayout, LinearLayout, RelativeLayout, ScrollView, ViewAnimator/ViewFlipper
// (the displayed child is the only visible one), RadioGroup, ListView with BaseAdapter (every item built), TabHost/TabWidget.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public partial class FrameLayout : ViewGroup
    {
        public new partial class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public int Gravity { get; set; } = -1;
        }
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
    }

    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public partial class LinearLayout : ViewGroup
    {
        public new partial class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public float Weight { get; set; }
        }
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { if ((attrs as XmlAttributeSet)?.Get("orientation") == "vertical") Orientation = Orientation.Vertical; }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Orientation Orientation { get; set; }
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() =>
            Orientation == Orientation.Vertical ? new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent) : new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
    }

    public partial class RelativeLayout : ViewGroup
    {
        public new partial class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
        }
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
    }

    // Android.Widget.Toolbar (API 21); BookmarkBehavior.cs tests `dependency is Toolbar` with only Android.Widget imported.
    public partial class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    // Shows one child at a time: the others are Gone.
    public partial class ViewAnimator : FrameLayout
    {
        int whichChild;
        public ViewAnimator(Context context) : base(context) { }
        public ViewAnimator(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewAnimator(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual int DisplayedChild
        {
            get => whichChild;
            set
            {
                whichChild = value >= ChildCount ? 0 : value < 0 ? Math.Max(0, ChildCount - 1) : value;
                for (int i = 0; i < ChildCount; i++) GetChildAt(i).Visibility = i == whichChild ? ViewStates.Visible : ViewStates.Gone;
            }
        }
        public override void OnViewAdded(View child) => child.Visibility = IndexOfChild(child) == whichChild ? ViewStates.Visible : ViewStates.Gone;
    }

    public partial class ViewFlipper : ViewAnimator
    {
        public ViewFlipper(Context context) : base(context) { }
        public ViewFlipper(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    // Keeps one RadioButton child checked; CheckedChange fires with the new id.
    public partial class RadioGroup : LinearLayout
    {
        public partial class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }
            public int CheckedId { get; }
        }
        bool updating;
        public RadioGroup(Context context) : base(context) { Orientation = Orientation.Vertical; }
        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public int CheckedRadioButtonId { get; private set; } = -1;
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public void Check(int id)
        {
            if (id != -1 && id == CheckedRadioButtonId) return;
            updating = true;
            for (int i = 0; i < ChildCount; i++) if (GetChildAt(i) is RadioButton rb) rb.Checked = rb.Id == id && id != -1;
            updating = false;
            SetChecked(id);
        }

        void SetChecked(int id)
        {
            CheckedRadioButtonId = id;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
        }

        internal void ChildChecked(CompoundButton button)
        {
            if (updating || !button.Checked) return;
            updating = true;
            for (int i = 0; i < ChildCount; i++) if (GetChildAt(i) is RadioButton rb && rb != button) rb.Checked = false;
            updating = false;
            SetChecked(button.Id);
        }

        public override void OnViewAdded(View child)
        {
            if (child is RadioButton rb && rb.Checked)
            {
                updating = true;
                if (CheckedRadioButtonId != -1 && FindViewById(CheckedRadioButtonId) is RadioButton old && old != rb) old.Checked = false;
                updating = false;
                CheckedRadioButtonId = rb.Id;
            }
        }
    }

    public interface IAdapter : IJavaObject
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }
    public interface IListAdapter : IAdapter { }

    public abstract partial class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        protected BaseAdapter() { }
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        internal event Action Changed;
        public virtual void NotifyDataSetChanged() => Changed?.Invoke();
    }

    public abstract partial class AdapterView : ViewGroup
    {
        public partial class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null) return false;
            ItemClick(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }
    }

    // Every row is built at once (headers first, then each adapter item); tapping a row fires ItemClick with its position (headers counted).
    public partial class ListView : AdapterView
    {
        readonly List<(View view, bool selectable)> headers = new List<(View, bool)>();
        IListAdapter adapter;
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public IListAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter is BaseAdapter oldBase) oldBase.Changed -= Rebuild;
                adapter = value;
                if (adapter is BaseAdapter b) b.Changed += Rebuild;
                Rebuild();
            }
        }
        public int CheckedItemPosition { get; private set; } = -1;
        public void SetItemChecked(int position, bool value) { if (value) CheckedItemPosition = position; else if (CheckedItemPosition == position) CheckedItemPosition = -1; }
        public void AddHeaderView(View v) => AddHeaderView(v, null, true);
        public void AddHeaderView(View v, Java.Lang.Object data, bool isSelectable) { headers.Add((v, isSelectable)); Rebuild(); }
        public bool RemoveHeaderView(View v) { bool removed = headers.RemoveAll(h => h.view == v) > 0; if (removed) Rebuild(); return removed; }

        void Rebuild()
        {
            RemoveAllViews();
            foreach (var h in headers) AddView(h.view);
            if (adapter == null) return;
            for (int i = 0; i < adapter.Count; i++) AddView(adapter.GetView(i, null, this));
        }

        internal override bool OnChildTapped(View child)
        {
            int pos = IndexOfChild(child);
            if (pos < 0 || (pos < headers.Count && !headers[pos].selectable)) return false;
            return PerformItemClick(child, pos, pos < headers.Count ? -1 : adapter.GetItemId(pos - headers.Count));
        }
    }

    public partial class TabWidget : LinearLayout
    {
        public TabWidget(Context context) : base(context) { }
        public TabWidget(Context context, IAttributeSet attrs) : base(context, attrs) { }
        internal TabHost Host { get; set; }
        public void SetDividerDrawable(Drawable drawable) { }
        public void SetCurrentTab(int index) { for (int i = 0; i < ChildCount; i++) GetChildAt(i).Selected = i == index; }
        public void FocusCurrentTab(int index) => SetCurrentTab(index);
        internal override bool OnChildTapped(View child)
        {
            if (Host == null || IndexOfChild(child) < 0) return false;
            Host.CurrentTab = IndexOfChild(child);
            return true;
        }
    }

    // Setup() finds the TabWidget (@android:id/tabs) and the content frame (@android:id/tabcontent); the current tab's content view is shown.
    public partial class TabHost : FrameLayout
    {
        public partial class TabChangeEventArgs : EventArgs
        {
            public TabChangeEventArgs(string tabId) { TabId = tabId; }
            public string TabId { get; }
        }
        public partial class TabSpec : Java.Lang.Object
        {
            internal TabSpec(TabHost host, string tag) { this.host = host; Tag = tag; }
            readonly TabHost host;
            public string Tag { get; }
            internal View Indicator { get; private set; }
            internal int ContentId { get; private set; }
            public TabSpec SetIndicator(View view) { Indicator = view; return this; }
            public TabSpec SetIndicator(string label) { Indicator = new TextView(host.Context) { Text = label }; return this; }
            public TabSpec SetContent(int viewId) { ContentId = viewId; return this; }
        }

        readonly List<TabSpec> tabs = new List<TabSpec>();
        int current = -1;
        public TabHost(Context context) : base(context) { }
        public TabHost(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TabWidget TabWidget { get; private set; }
        public event EventHandler<TabChangeEventArgs> TabChanged;

        public void Setup()
        {
            TabWidget = FindViewById<TabWidget>(Android.Resource.Id.Tabs) ?? throw new Android.Util.AndroidRuntimeException("Your TabHost must have a TabWidget whose id attribute is 'android.R.id.tabs'");
            _ = FindViewById<FrameLayout>(Android.Resource.Id.Tabcontent) ?? throw new Android.Util.AndroidRuntimeException("Your TabHost must have a FrameLayout whose id attribute is 'android.R.id.tabcontent'");
            TabWidget.Host = this;
        }
        public TabSpec NewTabSpec(string tag) => new TabSpec(this, tag);
        public void AddTab(TabSpec spec)
        {
            if (spec.Indicator == null || spec.ContentId == 0) throw new ArgumentException("you must specify a way to create the tab indicator and content");
            TabWidget.AddView(spec.Indicator);
            tabs.Add(spec);
            var content = FindViewById(spec.ContentId);
            if (content != null && (current < 0 || tabs[current].ContentId != spec.ContentId)) content.Visibility = ViewStates.Gone;
            if (current == -1) CurrentTab = 0;
        }
        public int CurrentTab
        {
            get => current;
            set
            {
                if (value < 0 || value >= tabs.Count || value == current) return;
                if (current >= 0 && FindViewById(tabs[current].ContentId) is View old) old.Visibility = ViewStates.Gone;
                current = value;
                if (FindViewById(tabs[current].ContentId) is View now) now.Visibility = ViewStates.Visible;
                TabWidget.SetCurrentTab(current);
                TabChanged?.Invoke(this, new TabChangeEventArgs(tabs[current].Tag));
            }
        }
    }
}
