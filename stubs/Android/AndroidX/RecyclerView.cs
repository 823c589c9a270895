// Stands in for AndroidX.RecyclerView.Widget (RecyclerView, Adapter, ViewHolder, layout managers, item decorations,
// scroll listeners) and AndroidX.Leanback.Widget grids. A layout pass (posted, as Android's next frame) creates or
// reuses one view per item through the adapter and binds it; there is no geometry, so every item counts as visible.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public partial class RecyclerView : ViewGroup
    {
        /// <summary>
        /// These scroll-state constants are never dispatched in this stub, so OnScrollStateChanged
        /// is never called, unlike AndroidX, which reports dragging, settling and idle as the user
        /// scrolls.
        /// </summary>
        public const int Horizontal = 0, Vertical = 1;
        public const int ScrollStateIdle = 0, ScrollStateDragging = 1, ScrollStateSettling = 2;

        Adapter adapter;
        LayoutManager layout;
        readonly List<ItemDecoration> decorations = new List<ItemDecoration>();
        readonly List<OnScrollListener> scrollListeners = new List<OnScrollListener>();
        readonly List<ViewHolder> holders = new List<ViewHolder>();
        bool layoutPosted;
        int focusedPosition = -1;
        internal readonly Recycler recycler = new Recycler();
        internal readonly State state = new State();

        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RecyclerView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool HasFixedSize { get; private set; }
        public void SetHasFixedSize(bool hasFixedSize) => HasFixedSize = hasFixedSize;
        public IReadOnlyList<ViewHolder> ViewHolders => holders;

        public virtual void SetLayoutManager(LayoutManager layoutManager)
        {
            if (layout != null) layout.recyclerView = null;
            layout = layoutManager;
            if (layoutManager != null) layoutManager.recyclerView = this;
            RequestLayout();
        }

        public LayoutManager GetLayoutManager() => layout;

        public virtual void SetAdapter(Adapter newAdapter)
        {
            adapter?.Detach(this);
            adapter = newAdapter;
            while (holders.Count > 0) RemoveHolder(holders.Count - 1);
            newAdapter?.Attach(this);
            RequestLayout();
        }

        public Adapter GetAdapter() => adapter;

        public void AddItemDecoration(ItemDecoration decor) { decorations.Add(decor); RequestLayout(); }
        /// <summary>
        /// Removing a decoration requests no new layout in this stub, unlike AndroidX, which marks
        /// the item insets dirty and requests a layout.
        /// </summary>
        public void RemoveItemDecoration(ItemDecoration decor) => decorations.Remove(decor);
        public void AddOnScrollListener(OnScrollListener listener) => scrollListeners.Add(listener);
        public void RemoveOnScrollListener(OnScrollListener listener) => scrollListeners.Remove(listener);
        public void ClearOnScrollListeners() => scrollListeners.Clear();

        public virtual void ScrollToPosition(int position) => layout?.ScrollToPosition(position);
        public virtual void SmoothScrollToPosition(int position) => ScrollToPosition(position);

        public int GetChildAdapterPosition(View child) => GetChildViewHolder(child)?.AdapterPosition ?? -1;
        public ViewHolder GetChildViewHolder(View child) => holders.FirstOrDefault(h => h.ItemView == child);
        public ViewHolder FindViewHolderForAdapterPosition(int position) => holders.FirstOrDefault(h => h.position == position);
        public ViewHolder FindViewHolderForLayoutPosition(int position) => FindViewHolderForAdapterPosition(position);

        // The next frame lays the items out again (coalesced).
        public override void RequestLayout()
        {
            if (layoutPosted) return;
            layoutPosted = true;
            Looper.MainLooper.Post(() => { layoutPosted = false; LayoutItems(); });
        }

        void LayoutItems()
        {
            if (adapter == null || layout == null)
            {
                if (layout == null && adapter != null) Log.E("RecyclerView", "No layout manager attached; skipping layout");
                return;
            }
            int count = adapter.ItemCount;
            // Every adapter item gets a view and a bind on each pass in this stub, whereas
            // AndroidX creates and binds only the items that fit in the viewport.
            for (int i = 0; i < count; i++)
            {
                int type = adapter.GetItemViewType(i);
                var holder = i < holders.Count && holders[i].ItemViewType == type ? holders[i] : null;
                if (holder == null)
                {
                    holder = adapter.OnCreateViewHolder(this, type);
                    holder.ItemViewType = type;
                    if (i < holders.Count) RemoveHolder(i);
                    holders.Insert(i, holder);
                    holder.owner = this;
                    AddView(holder.ItemView, Math.Min(i, ChildCount));
                    adapter.OnViewAttachedToWindow(holder);
                }
                holder.position = i;
                adapter.OnBindViewHolder(holder, i);
            }
            while (holders.Count > count) RemoveHolder(holders.Count - 1);
            state.ItemCount = count;
            // The offsets are written into a throwaway Rect, so decorations never shift or space
            // items here, and their OnDraw and OnDrawOver are never called, unlike AndroidX.
            foreach (var h in holders) foreach (var d in decorations) d.GetItemOffsets(new Rect(), h.ItemView, this, state);
            layout.OnLayoutCompleted(state);
            DispatchScrolled(0, 0);
        }

        void RemoveHolder(int index)
        {
            var h = holders[index];
            holders.RemoveAt(index);
            if (h.ItemView.Parent == this) RemoveView(h.ItemView);
            adapter?.OnViewDetachedFromWindow(h);
            adapter?.OnViewRecycled(h);
            h.owner = null;
            h.position = -1;
        }

        internal void DispatchScrolled(int dx, int dy)
        {
            OnScrolled(dx, dy);
            foreach (var l in scrollListeners.ToList()) l.OnScrolled(this, dx, dy);
        }

        public virtual void OnScrolled(int dx, int dy) { }

        // Focus moving onto another item scrolls the list to it (unless the layout manager handles it).
        public override void RequestChildFocus(View child, View focused)
        {
            var pos = GetChildAdapterPosition(child);
            bool handled = layout?.OnRequestChildFocus(this, state, child, focused) ?? false;
            if (pos >= 0 && pos != focusedPosition)
            {
                // Listeners see a scroll of one unit toward the newly focused item, not the pixel
                // distance AndroidX would report after bringing the child on screen.
                int step = focusedPosition < 0 ? 0 : Math.Sign(pos - focusedPosition);
                focusedPosition = pos;
                OnItemFocused(pos);
                if (!handled && step != 0)
                {
                    bool vertical = (layout as LinearLayoutManager)?.Orientation != Horizontal;
                    DispatchScrolled(vertical ? 0 : step, vertical ? step : 0);
                }
            }
            base.RequestChildFocus(child, focused);
        }

        internal virtual void OnItemFocused(int position) { }

        public abstract partial class Adapter : Java.Lang.Object
        {
            readonly List<RecyclerView> attached = new List<RecyclerView>();
            protected Adapter() { }
            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual int GetItemViewType(int position) => 0;
            public virtual long GetItemId(int position) => -1;
            /// <summary>
            /// Stable ids can be switched at any time in this stub, while AndroidX throws
            /// IllegalStateException once the adapter has registered observers.
            /// </summary>
            public bool HasStableIds { get; set; }
            public virtual void OnAttachedToRecyclerView(RecyclerView recyclerView) { }
            public virtual void OnDetachedFromRecyclerView(RecyclerView recyclerView) { }
            public virtual void OnViewAttachedToWindow(Java.Lang.Object holder) { }
            public virtual void OnViewDetachedFromWindow(Java.Lang.Object holder) { }
            public virtual void OnViewRecycled(Java.Lang.Object holder) { }

            internal void Attach(RecyclerView rv) { attached.Add(rv); OnAttachedToRecyclerView(rv); }
            internal void Detach(RecyclerView rv) { attached.Remove(rv); OnDetachedFromRecyclerView(rv); }

            /// <summary>
            /// Every notify call here triggers a full relayout, without the per-item change events
            /// and item animations that AndroidX dispatches.
            /// </summary>
            void Changed() { foreach (var rv in attached.ToList()) rv.RequestLayout(); }
            public void NotifyDataSetChanged() => Changed();
            public void NotifyItemChanged(int position) => Changed();
            public void NotifyItemChanged(int position, Java.Lang.Object payload) => Changed();
            public void NotifyItemInserted(int position) => Changed();
            public void NotifyItemRemoved(int position) => Changed();
            public void NotifyItemMoved(int fromPosition, int toPosition) => Changed();
            public void NotifyItemRangeChanged(int positionStart, int itemCount) => Changed();
            public void NotifyItemRangeInserted(int positionStart, int itemCount) => Changed();
            public void NotifyItemRangeRemoved(int positionStart, int itemCount) => Changed();
        }

        public abstract partial class ViewHolder : Java.Lang.Object
        {
            internal RecyclerView owner;
            internal int position = -1;
            protected ViewHolder(View itemView) { ItemView = itemView ?? throw new Java.Lang.IllegalArgumentException("itemView may not be null"); }
            protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public View ItemView { get; }
            public int ItemViewType { get; internal set; }
            public int AdapterPosition => owner == null ? -1 : position;
            public int BindingAdapterPosition => AdapterPosition;
            public int AbsoluteAdapterPosition => AdapterPosition;
            public int LayoutPosition => position;
            public long ItemId => owner?.adapter?.GetItemId(position) ?? -1;
        }

        public abstract partial class LayoutManager : Java.Lang.Object
        {
            internal RecyclerView recyclerView;
            protected LayoutManager() { }
            protected LayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public int ChildCount => recyclerView?.ChildCount ?? 0;
            public View GetChildAt(int index) => recyclerView?.GetChildAt(index);
            public int ItemCount => recyclerView?.GetAdapter()?.ItemCount ?? 0;
            public View FocusedChild => recyclerView?.FocusedChild;
            public int GetPosition(View view) => recyclerView?.GetChildAdapterPosition(view) ?? -1;
            public virtual View FindViewByPosition(int position) => recyclerView?.FindViewHolderForAdapterPosition(position)?.ItemView;
            public void RemoveViewAt(int index) => recyclerView?.RemoveViewAt(index);
            public void RemoveView(View child) => recyclerView?.RemoveView(child);
            public virtual bool CanScrollHorizontally() => false;
            public virtual bool CanScrollVertically() => false;

            public virtual void ScrollToPosition(int position)
            {
                var rv = recyclerView;
                // No item moves in this stub: the layout manager only posts a zero-distance
                // scrolled callback, while AndroidX's LinearLayoutManager records a pending
                // position and lays out again around it.
                if (rv != null) Looper.MainLooper.Post(() => rv.DispatchScrolled(0, 0));
            }

            public virtual bool OnRequestChildFocus(RecyclerView parent, State state, View child, View focused) => false;
            public virtual View OnFocusSearchFailed(View focused, int direction, Recycler recycler, State state) => null;
            public virtual void OnLayoutCompleted(State state) { }
        }

        public partial class State : Java.Lang.Object
        {
            public int ItemCount { get; internal set; }
        }

        public partial class Recycler : Java.Lang.Object { }

        public abstract partial class ItemDecoration : Java.Lang.Object
        {
            public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state) { }
            public virtual void OnDraw(Canvas c, RecyclerView parent, State state) { }
            public virtual void OnDrawOver(Canvas c, RecyclerView parent, State state) { }
        }

        public abstract partial class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState) { }
        }
    }

    public partial class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0, Vertical = 1;
        public LinearLayoutManager(Context context) : this(context, Vertical, false) { }
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { Orientation = orientation; ReverseLayout = reverseLayout; }
        protected LinearLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int Orientation { get; set; } = Vertical;
        public bool ReverseLayout { get; set; }
        public bool StackFromEnd { get; set; }
        public override bool CanScrollHorizontally() => Orientation == Horizontal;
        public override bool CanScrollVertically() => Orientation == Vertical;

        public int FindFirstVisibleItemPosition() => ChildCount == 0 ? -1 : GetPosition(GetChildAt(0));
        public int FindLastVisibleItemPosition() => ChildCount == 0 ? -1 : GetPosition(GetChildAt(ChildCount - 1));
        public int FindFirstCompletelyVisibleItemPosition() => FindFirstVisibleItemPosition();
        public int FindLastCompletelyVisibleItemPosition() => FindLastVisibleItemPosition();
    }

    public partial class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : base(context) { SpanCount = spanCount; }
        public GridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout) { SpanCount = spanCount; }
        protected GridLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        int spanCount = 1;
        public int SpanCount
        {
            get => spanCount;
            set => spanCount = value >= 1 ? value : throw new Java.Lang.IllegalArgumentException("Span count should be at least 1. Provided " + value);
        }
    }

    public partial class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        public const int Horizontal = 0, Vertical = 1;
        /// <summary>
        /// This stub draws nothing and accepts any orientation, and Drawable stays null until it is
        /// set, unlike AndroidX, which draws dividers, takes its default drawable from the theme's
        /// list divider and throws on an invalid orientation or a null drawable.
        /// </summary>
        public DividerItemDecoration(Context context, int orientation) { Orientation = orientation; }
        public int Orientation { get; set; }
        public Drawable Drawable { get; private set; }
        public void SetDrawable(Drawable drawable) => Drawable = drawable;
    }
}

namespace AndroidX.Leanback.Widget
{
    using AndroidX.RecyclerView.Widget;

    // A Leanback grid: a RecyclerView with its own layout manager that remembers the selected item and, along its
    // main axis, keeps focus at its first and last items.
    public abstract partial class BaseGridView : RecyclerView
    {
        public const int WindowAlignNoEdge = 0, WindowAlignLowEdge = 1, WindowAlignHighEdge = 2, WindowAlignBothEdge = 3;
        // Names the app uses that Leanback itself does not declare (it has only setWindowAlignmentPreferKeyLineOver*Edge).
        public const int WindowAlignmentNoEdge = WindowAlignNoEdge, WindowAlignmentPreferKeyline = 4;

        int selected;

        protected BaseGridView(Context context, IAttributeSet attrs, int orientation) : base(context, attrs)
        {
            DescendantFocusability = DescendantFocusability.AfterDescendants;
            SetLayoutManager(new GridLayoutManager(context, 1, orientation, false));
        }
        protected BaseGridView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// The window and item alignment values are only stored here and do not affect scrolling,
        /// unlike Leanback, which uses them to place the selected item.
        /// </summary>
        public int WindowAlignment { get; set; } = WindowAlignBothEdge;
        public float WindowAlignmentOffsetPercent { get; set; } = 50f;
        public int WindowAlignmentOffset { get; set; }
        public float ItemAlignmentOffsetPercent { get; set; } = 50f;
        public int ItemSpacing { get; private set; }
        public void SetItemSpacing(int spacing) => ItemSpacing = spacing;

        public int SelectedPosition
        {
            get => selected;
            set
            {
                selected = value;
                if (HasFocus) FindViewHolderForAdapterPosition(value)?.ItemView.RequestFocus();
                else ScrollToPosition(value);
            }
        }

        public void SetSelectedPosition(int position) => SelectedPosition = position;
        internal override void OnItemFocused(int position) => selected = position;

        protected int Lines
        {
            get => (GetLayoutManager() as GridLayoutManager)?.SpanCount ?? 1;
            set { if (GetLayoutManager() is GridLayoutManager g) g.SpanCount = Math.Max(1, value); }
        }

        // Entering the grid lands on its selected item.
        protected override bool RequestFocusInDescendants(FocusSearchDirection direction)
            => FindViewHolderForAdapterPosition(selected)?.ItemView.RequestFocus(direction) == true || base.RequestFocusInDescendants(direction);
    }

    public partial class VerticalGridView : BaseGridView
    {
        public VerticalGridView(Context context) : this(context, null) { }
        public VerticalGridView(Context context, IAttributeSet attrs) : base(context, attrs, RecyclerView.Vertical) { }
        protected VerticalGridView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int NumColumns { get => Lines; set => Lines = value; }
        public void SetNumColumns(int numColumns) => Lines = numColumns;
    }

    public partial class HorizontalGridView : BaseGridView
    {
        public HorizontalGridView(Context context) : this(context, null) { }
        public HorizontalGridView(Context context, IAttributeSet attrs) : base(context, attrs, RecyclerView.Horizontal) { }
        protected HorizontalGridView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int NumRows { get => Lines; set => Lines = value; }
        public void SetNumRows(int numRows) => Lines = numRows;
    }
}
