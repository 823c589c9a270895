/*
 * Spaces grid items without drawing divider lines: each item's offsets are overwritten with a
 * fixed gap, and the drawing step is left empty.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.DroidX.RecyclerView;

namespace CyleRia.FireTV.Helpers
{
    public class GridDividerItemDecoration : DividerItemDecoration
    {
        readonly int _space;
        int _orientation;

        public GridDividerItemDecoration(Context context, int orientation, int space) : base(context, orientation)
        {
            _space = space;
            _orientation = orientation;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            base.GetItemOffsets(outRect, view, parent, state);

            // Horizontal lists get the gap on both sides; the other sides keep whatever the base
            // call set.
            if (_orientation == RecyclerView.Horizontal)
            {
                outRect.Left = _space;
                outRect.Right = _space;
            }
            else if (_orientation == RecyclerView.Vertical)
            {
                outRect.Bottom = _space;

                // Items past the first row also get a top gap, so the top row sits flush while
                // later rows are spaced by a bottom and a top gap. With a span count of 3,
                // positions 0 to 2 get no top gap and position 3 onward do. The layout manager
                // must be an MvxGuardedGridLayoutManager, or the cast throws.
                var itemPosition = parent.GetChildAdapterPosition(view);
                var layoutManager = (MvxGuardedGridLayoutManager)parent.GetLayoutManager();
                if (itemPosition > layoutManager.SpanCount - 1)
                    outRect.Top = _space;
            }
        }

        /// <summary>
        /// Left empty so no divider is painted and only the offsets take effect.
        /// </summary>
        public override void OnDraw(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
        }
    }
}
