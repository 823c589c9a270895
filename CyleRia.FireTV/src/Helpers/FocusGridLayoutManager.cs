/*
 * Moves remote-control focus through a grid by position arithmetic. When the default focus search
 * fails, the next position is computed from the direction and span count. Focusing a child first
 * scrolls to its position. CalcOffsetToNextView turns a direction into a position step, HitBorder
 * stops sideways moves at row edges, and GetNextViewPos combines the two.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.DroidX.RecyclerView;

namespace CyleRia.FireTV.Helpers
{
    public class FocusGridLayoutManager : MvxGuardedGridLayoutManager
    {
        /// <summary>
        /// The Xamarin runtime uses this constructor when it wraps an instance created on the Java
        /// side.
        /// </summary>
        public FocusGridLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public FocusGridLayoutManager(Context context, int spanCount) : base(context, spanCount)
        {
        }

        public override Android.Views.View OnFocusSearchFailed(Android.Views.View focused, int focusDirection, RecyclerView.Recycler recycler, RecyclerView.State state)
        {
            var result = base.OnFocusSearchFailed(focused, focusDirection, recycler, state);

            if (result == null)
                return null;

            // The base result is only used to decide whether to go on; the view returned is the
            // grid neighbour, and FindViewByPosition gives null if that position is not laid out.
            int position = GetPosition(focused);
            int nextPos = GetNextViewPos(position, focusDirection);
            var view = FindViewByPosition(nextPos);
            return view;
        }

        public override bool OnRequestChildFocus(RecyclerView parent, RecyclerView.State state, Android.Views.View child, Android.Views.View focused)
        {
            // Scrolls the child into view, then asks it for focus once (a child that refuses focus
            // refuses it again); returning true tells RecyclerView the request was handled, so it
            // does not apply its own scroll.
            int position = GetPosition(child);
            ScrollToPosition(position);

            child.RequestFocus();
            return true;
        }

        protected int GetNextViewPos(int fromPos, int direction)
        {
            int offset = CalcOffsetToNextView(direction);
            // A blocked move returns the starting position, so the search finds the focused item
            // again.
            if (HitBorder(fromPos, offset))
                return fromPos;
            return fromPos + offset;
        }

        protected int CalcOffsetToNextView(int direction)
        {
            // In a vertical grid a row holds spanCount items, so up and down jump a whole row:
            // with span count 4, moving down from position 5 gives 9. A horizontal grid swaps the
            // axes. Any other direction gives an offset of 0.
            int spanCount = SpanCount;
            switch (Orientation)
            {
                case RecyclerView.Vertical:
                    switch (direction)
                    {
                        case (int)FocusSearchDirection.Down:
                            return spanCount;
                        case (int)FocusSearchDirection.Up:
                            return -spanCount;
                        case (int)FocusSearchDirection.Right:
                            return 1;
                        case (int)FocusSearchDirection.Left:
                            return -1;
                    }
                    break;
                case RecyclerView.Horizontal:
                    switch (direction)
                    {
                        case (int)FocusSearchDirection.Down:
                            return 1;
                        case (int)FocusSearchDirection.Up:
                            return -1;
                        case (int)FocusSearchDirection.Right:
                            return spanCount;
                        case (int)FocusSearchDirection.Left:
                            return -spanCount;
                    }
                    break;
            }
            return 0;
        }

        private bool HitBorder(int from, int offset)
        {
            int spanCount = SpanCount;

            // A step of one is a sideways move: the column is from % spanCount, and leaving 0 to
            // spanCount - 1 hits the edge. With span count 4, position 7 is in column 3, and a
            // right move gives 4, so focus stays.
            if (Math.Abs(offset) == 1)
            {
                //left or right
                var to = from % spanCount;
                var result = to + offset;
                return result < 0 || result >= spanCount;
            }
            else
            {
                //up or down
                var result = from + offset;
                return result < 0 && result >= spanCount;
            }
        }
    }
}
