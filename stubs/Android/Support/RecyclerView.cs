// Stand-in for the support-library RecyclerView (Android.Support.V7.Widget, .Helper, V7.Util.DiffUtil): every item is
// bound through the app's adapter and shown as a child, in order; all items count as visible.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V7.Widget
{
    public class RecyclerView : FrameLayout
    {
        public const int NoPosition = -1;
        public const int ScrollStateIdle = 0, ScrollStateDragging = 1, ScrollStateSettling = 2;

        Adapter adapter;
        LayoutManager layout;
        OnScrollListener scrollListener;
        readonly List<OnScrollListener> scrollListeners = new List<OnScrollListener>();
        internal readonly List<Helper.ItemTouchHelper> touchHelpers = new List<Helper.ItemTouchHelper>();
        readonly List<ViewHolder> holders = new List<ViewHolder>();
        readonly Dictionary<int, Stack<ViewHolder>> pool = new Dictionary<int, Stack<ViewHolder>>();
        bool binding, dirty, resyncPosted;

        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public bool HasFixedSize { get; set; }
        public int ScrollPosition { get; private set; }      // the last position scrolled to
        public IList<ViewHolder> ViewHolders => holders.ToList();

        public void SetLayoutManager(LayoutManager layout) { if (this.layout != null) this.layout.rv = null; this.layout = layout; if (layout != null) layout.rv = this; }
        public LayoutManager GetLayoutManager() => layout;
        public Adapter GetAdapter() => adapter;
        public void SetItemAnimator(ItemAnimator animator) { }      // animations and decorations are not drawn
        public void AddItemDecoration(ItemDecoration decor) { }
        public void SetItemViewCacheSize(int size) { }
        public void SetOnScrollListener(OnScrollListener listener) => scrollListener = listener;
        public void AddOnScrollListener(OnScrollListener listener) { if (listener != null) scrollListeners.Add(listener); }
        public void RemoveOnScrollListener(OnScrollListener listener) => scrollListeners.Remove(listener);

        public void SetAdapter(Adapter adapter)
        {
            if (this.adapter != null) this.adapter.attached.Remove(this);
            foreach (var h in holders) h.owner = null;
            holders.Clear();
            pool.Clear();
            RemoveAllViews();
            this.adapter = adapter;
            if (adapter == null) return;
            adapter.attached.Add(this);
            Resync();
        }

        public int GetChildAdapterPosition(View child) => holders.FindIndex(h => h.ItemView == child);
        public int GetChildPosition(View child) => GetChildAdapterPosition(child);
        public ViewHolder FindViewHolderForAdapterPosition(int position) => position >= 0 && position < holders.Count ? holders[position] : null;

        public void ScrollToPosition(int position) { ScrollPosition = position; layout?.ScrollToPosition(position); }
        public void SmoothScrollToPosition(int position) => ScrollToPosition(position);
        public void StopScroll() { }

        // The user scrolling the list by (dx, dy) pixels: the scroll listeners hear it.
        public void ScrollBy(int dx, int dy)
        {
            var ls = scrollListeners.ToList();
            if (scrollListener != null) ls.Insert(0, scrollListener);
            // The library's ScrollBy reports only OnScrolled; this one also reports a drag
            // starting and ending around it, as a finger scroll would, and the deprecated single
            // listener hears each call first.
            foreach (var l in ls) l.OnScrollStateChanged(this, ScrollStateDragging);
            foreach (var l in ls) l.OnScrolled(this, dx, dy);
            foreach (var l in ls) l.OnScrollStateChanged(this, ScrollStateIdle);
            // In a CoordinatorLayout the drag also scrolls its AppBarLayout (down collapses, up expands).
            for (var p = Parent as View; p != null; p = p.Parent as View)
                for (int i = 0; p is Android.Support.Design.Widget.CoordinatorLayout && i < ((ViewGroup)p).ChildCount; i++)
                    if (((ViewGroup)p).GetChildAt(i) is Android.Support.Design.Widget.AppBarLayout bar) bar.ScrollTo(bar.VerticalOffset - dy);
        }

        // The user swiping the item at position away (direction ItemTouchHelper.Left/Right; 0 = the first allowed one).
        public bool Swipe(int position, int direction = 0)
        {
            var h = FindViewHolderForAdapterPosition(position);
            return h != null && touchHelpers.Count > 0 && touchHelpers[0].Swipe(h, direction);
        }

        ViewHolder Obtain(int type)
        {
            var h = pool.TryGetValue(type, out var s) && s.Count > 0 ? s.Pop() : adapter.OnCreateViewHolder(this, type);
            h.ItemViewType = type;
            h.owner = this;
            return h;
        }

        void Recycle(ViewHolder h)
        {
            h.owner = null;
            RemoveView(h.ItemView);
            if (!pool.TryGetValue(h.ItemViewType, out var s)) pool[h.ItemViewType] = s = new Stack<ViewHolder>();
            s.Push(h);
            adapter.OnViewRecycled(h);
        }

        void Bind(ViewHolder h, int position, IList<Java.Lang.Object> payloads)
            => adapter.OnBindViewHolder(h, position, payloads ?? new List<Java.Lang.Object>());

        // Runs one change; nested changes made while binding, or a count that does not match, rebind everything.
        // A change notified from another thread is bound on the UI thread later (as Android's layout pass does), all at once.
        void Change(Action action)
        {
            if (adapter == null) return;
            if (!AndroidHost.IsUiThread && Android.OS.Looper.MainLooper != null)
            {
                lock (holders) { if (resyncPosted) return; resyncPosted = true; }
                AndroidHost.RunOnUiThread(() => { lock (holders) resyncPosted = false; Resync(); });
                return;
            }
            if (binding) { dirty = true; return; }
            binding = true;
            try
            {
                action();
                int guard = 0;
                while ((dirty || holders.Count != adapter.ItemCount) && guard++ < 5) { dirty = false; Rebind(); }
            }
            finally { binding = false; dirty = false; }
        }

        // Every position gets a holder of its view type (reusing the ones it had) and is bound again.
        void Rebind()
        {
            var old = holders.ToList();
            holders.Clear();
            RemoveAllViews();
            int n = adapter.ItemCount;
            for (int i = 0; i < n; i++)
            {
                int type = adapter.GetItemViewType(i);
                int k = old.FindIndex(x => x.ItemViewType == type);
                ViewHolder h;
                if (k >= 0) { h = old[k]; old.RemoveAt(k); } else h = Obtain(type);
                holders.Add(h);
                AddHolderView(h, i);
                Bind(h, i, null);
            }
            foreach (var h in old) Recycle(h);
        }

        void AddHolderView(ViewHolder h, int index)
        {
            var v = h.ItemView;
            (v.Parent as ViewGroup)?.RemoveView(v);
            AddView(v, Math.Min(index, ChildCount));
        }

        internal void Resync() => Change(() => dirty = true);

        internal void ItemsChanged(int start, int count, Java.Lang.Object payload) => Change(() =>
        {
            for (int i = start; i < start + count && i < holders.Count; i++)
            {
                int type = adapter.GetItemViewType(i);
                if (holders[i].ItemViewType != type)
                {
                    Recycle(holders[i]);
                    holders[i] = Obtain(type);
                    AddHolderView(holders[i], i);
                }
                Bind(holders[i], i, payload == null ? null : new List<Java.Lang.Object> { payload });
            }
        });

        internal void ItemsInserted(int start, int count) => Change(() =>
        {
            if (start < 0 || start > holders.Count) { dirty = true; return; }
            for (int i = start; i < start + count; i++)
            {
                if (i >= adapter.ItemCount) { dirty = true; return; }
                var h = Obtain(adapter.GetItemViewType(i));
                holders.Insert(i, h);
                AddHolderView(h, i);
                Bind(h, i, null);
            }
        });

        internal void ItemsRemoved(int start, int count) => Change(() =>
        {
            for (int i = 0; i < count && start >= 0 && start < holders.Count; i++)
            {
                var h = holders[start];
                Recycle(h);
                holders.RemoveAt(start);
            }
        });

        internal void ItemMoved(int from, int to) => Change(() =>
        {
            if (from < 0 || from >= holders.Count || to < 0 || to >= holders.Count) { dirty = true; return; }
            var h = holders[from];
            holders.RemoveAt(from);
            holders.Insert(to, h);
            RemoveView(h.ItemView);
            AddHolderView(h, to);
        });

        public abstract class Adapter : Java.Lang.Object
        {
            internal readonly List<RecyclerView> attached = new List<RecyclerView>();

            public abstract int ItemCount { get; }
            public virtual int GetItemViewType(int position) => 0;
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual void OnBindViewHolder(ViewHolder holder, int position, IList<Java.Lang.Object> payloads) => OnBindViewHolder(holder, position);
            public virtual void OnViewRecycled(ViewHolder holder) { }

            void Each(Action<RecyclerView> a) { foreach (var rv in attached.ToList()) a(rv); }
            public void NotifyDataSetChanged() => Each(rv => rv.Resync());
            public void NotifyItemChanged(int position) => NotifyItemRangeChanged(position, 1, null);
            public void NotifyItemChanged(int position, Java.Lang.Object payload) => NotifyItemRangeChanged(position, 1, payload);
            public void NotifyItemRangeChanged(int positionStart, int itemCount) => NotifyItemRangeChanged(positionStart, itemCount, null);
            public void NotifyItemRangeChanged(int positionStart, int itemCount, Java.Lang.Object payload) => Each(rv => rv.ItemsChanged(positionStart, itemCount, payload));
            public void NotifyItemInserted(int position) => NotifyItemRangeInserted(position, 1);
            public void NotifyItemRangeInserted(int positionStart, int itemCount) => Each(rv => rv.ItemsInserted(positionStart, itemCount));
            public void NotifyItemRemoved(int position) => NotifyItemRangeRemoved(position, 1);
            public void NotifyItemRangeRemoved(int positionStart, int itemCount) => Each(rv => rv.ItemsRemoved(positionStart, itemCount));
            public void NotifyItemMoved(int fromPosition, int toPosition) => Each(rv => rv.ItemMoved(fromPosition, toPosition));
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            internal RecyclerView owner;

            protected ViewHolder(View itemView) { ItemView = itemView ?? throw new ArgumentNullException(nameof(itemView)); }

            public View ItemView { get; }
            public int ItemViewType { get; internal set; }
            public int AdapterPosition => owner?.holders.IndexOf(this) ?? NoPosition;
            public int LayoutPosition => AdapterPosition;
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            internal RecyclerView rv;
            public int ItemCount => rv?.adapter?.ItemCount ?? 0;
            public virtual void ScrollToPosition(int position) { }
        }

        public class State : Java.Lang.Object
        {
            public int ItemCount { get; internal set; }
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
            public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state) { }
            public virtual void OnDraw(Canvas c, RecyclerView parent, State state) { }
            public virtual void OnDrawOver(Canvas c, RecyclerView parent, State state) { }
        }

        public abstract class ItemAnimator : Java.Lang.Object
        {
            public virtual bool CanReuseUpdatedViewHolder(ViewHolder viewHolder) => false;
        }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState) { }
        }
    }

    public class DefaultItemAnimator : RecyclerView.ItemAnimator { }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public LinearLayoutManager(Context context) { }

        public int FindFirstVisibleItemPosition() => ItemCount > 0 ? 0 : RecyclerView.NoPosition;
        public int FindLastVisibleItemPosition() => ItemCount - 1;
        public int FindLastCompletelyVisibleItemPosition() => ItemCount - 1;
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        /// <summary>
        /// SpanCount is only stored: nothing here arranges items in spans or columns, unlike the
        /// library's GridLayoutManager.
        /// </summary>
        public GridLayoutManager(Context context, int spanCount) : base(context) { SpanCount = spanCount; }
        public int SpanCount { get; set; }
    }
}

namespace Android.Support.V7.Widget.Helper
{
    public interface IItemTouchUIUtil
    {
        void OnDraw(Canvas c, RecyclerView recyclerView, View view, float dX, float dY, int actionState, bool isCurrentlyActive);
        void OnDrawOver(Canvas c, RecyclerView recyclerView, View view, float dX, float dY, int actionState, bool isCurrentlyActive);
        void OnSelected(View view);
        void ClearView(View view);
    }

    public class ItemTouchHelper : RecyclerView.ItemDecoration
    {
        public const int Up = 1, Down = 2, Left = 4, Right = 8, Start = 16, End = 32;
        public const int ActionStateIdle = 0, ActionStateSwipe = 1, ActionStateDrag = 2;

        readonly Callback callback;
        RecyclerView rv;

        public ItemTouchHelper(Callback callback) { this.callback = callback; }

        public void AttachToRecyclerView(RecyclerView recyclerView)
        {
            if (rv == recyclerView) return;
            rv?.touchHelpers.Remove(this);
            rv = recyclerView;
            rv?.touchHelpers.Add(this);
        }

        // A full swipe of the holder: selected, swiped, then cleared, as the gesture ends.
        public bool Swipe(RecyclerView.ViewHolder holder, int direction)
        {
            if (rv == null || holder == null || !callback.IsItemViewSwipeEnabled) return false;
            int dirs = (callback.GetMovementFlags(rv, holder) >> 8) & 0xff;
            // With no direction given, dirs & -dirs keeps the lowest allowed bit, e.g. swipe
            // directions Left|Right = 12 give 4, so Left is chosen over Right.
            if (direction == 0) direction = dirs & -dirs;
            if (direction == 0 || (dirs & direction) == 0) return false;
            callback.OnSelectedChanged(holder, ActionStateSwipe);
            callback.OnSwiped(holder, direction);
            callback.ClearView(rv, holder);
            callback.OnSelectedChanged(null, ActionStateIdle);
            return true;
        }

        public abstract class Callback : Java.Lang.Object
        {
            class UIUtil : Java.Lang.Object, IItemTouchUIUtil
            {
                public void OnDraw(Canvas c, RecyclerView r, View v, float dX, float dY, int s, bool a) { }
                public void OnDrawOver(Canvas c, RecyclerView r, View v, float dX, float dY, int s, bool a) { }
                public void OnSelected(View view) { }
                public void ClearView(View view) { }
            }

            public static IItemTouchUIUtil DefaultUIUtil { get; } = new UIUtil();

            /// <summary>
            /// Swipe directions sit in bits 8 to 15 as in the library, so MakeMovementFlags(0, 12)
            /// = 3072 | 0 | 786432 = 789504 and Swipe reads (789504 &gt;&gt; 8) &amp; 0xff = 12;
            /// here the drag directions go in the low byte and their union with the swipe
            /// directions in bits 16 to 23, where the library puts that union in the low byte and
            /// the drag directions in bits 16 to 23.
            /// </summary>
            public static int MakeMovementFlags(int dragFlags, int swipeFlags) => (swipeFlags << 8) | dragFlags | ((swipeFlags | dragFlags) << 16);

            public abstract int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder);
            public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);
            public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);
            public virtual bool IsItemViewSwipeEnabled => true;
            public virtual bool IsLongPressDragEnabled => true;
            public virtual void OnSelectedChanged(RecyclerView.ViewHolder viewHolder, int actionState) { }
            public virtual void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) { }
            public virtual void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive) { }
            public virtual void OnChildDrawOver(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive) { }
        }

        public abstract class SimpleCallback : Callback
        {
            readonly int dragDirs, swipeDirs;
            protected SimpleCallback(int dragDirs, int swipeDirs) { this.dragDirs = dragDirs; this.swipeDirs = swipeDirs; }
            public virtual int GetSwipeDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => swipeDirs;
            public virtual int GetDragDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => dragDirs;
            public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
                => MakeMovementFlags(GetDragDirs(recyclerView, viewHolder), GetSwipeDirs(recyclerView, viewHolder));
        }
    }
}

namespace Android.Support.V7.Util
{
    using Android.Support.V7.Widget;

    public class DiffUtil : Java.Lang.Object
    {
        public static DiffResult CalculateDiff(Callback cb) => new DiffResult(cb);
        /// <summary>
        /// detectMoves is ignored: a moved item always comes out as a removal plus an insertion,
        /// never as NotifyItemMoved as the library can give when moves are detected.
        /// </summary>
        public static DiffResult CalculateDiff(Callback cb, bool detectMoves) => new DiffResult(cb);

        public abstract class Callback : Java.Lang.Object
        {
            public abstract int OldListSize { get; }
            public abstract int NewListSize { get; }
            public abstract bool AreItemsTheSame(int oldItemPosition, int newItemPosition);
            public abstract bool AreContentsTheSame(int oldItemPosition, int newItemPosition);
            public virtual Java.Lang.Object GetChangePayload(int oldItemPosition, int newItemPosition) => null;
        }

        // The updates (from a longest common subsequence of same items) are worked out when calculated.
        public class DiffResult : Java.Lang.Object
        {
            readonly List<Action<RecyclerView.Adapter>> updates = new List<Action<RecyclerView.Adapter>>();

            internal DiffResult(Callback cb)
            {
                int n = cb.OldListSize, m = cb.NewListSize;
                var same = new bool[n, m];
                var lcs = new int[n + 1, m + 1];
                // Every old/new pair is compared, n times m calls to AreItemsTheSame, and the
                // table needs (n+1)(m+1) entries.
                for (int i = n - 1; i >= 0; i--)
                    for (int j = m - 1; j >= 0; j--)
                        lcs[i, j] = (same[i, j] = cb.AreItemsTheSame(i, j)) ? lcs[i + 1, j + 1] + 1 : Math.Max(lcs[i + 1, j], lcs[i, j + 1]);
                int a = 0, b = 0, pos = 0;
                // Positions are counted in the list as it stands after the updates so far, so each
                // lambda keeps its own copy p of pos; e.g. old A,B and new B,C give lcs[1,0] = 1
                // >= lcs[0,1] = 0, so A is removed at 0, B matches, and C is inserted at 1,
                // turning A,B into B then B,C in that order.
                while (a < n || b < m)
                {
                    int p = pos;
                    if (a < n && b < m && same[a, b])
                    {
                        if (!cb.AreContentsTheSame(a, b)) { var payload = cb.GetChangePayload(a, b); updates.Add(ad => ad.NotifyItemChanged(p, payload)); }
                        a++; b++; pos++;
                    }
                    else if (b >= m || (a < n && lcs[a + 1, b] >= lcs[a, b + 1])) { updates.Add(ad => ad.NotifyItemRemoved(p)); a++; }
                    else { updates.Add(ad => ad.NotifyItemInserted(p)); b++; pos++; }
                }
            }

            public void DispatchUpdatesTo(RecyclerView.Adapter adapter) { foreach (var u in updates) u(adapter); }
        }
    }
}
