/*
 * A linear layout manager that, after each layout pass, removes the child view of the last visible
 * position whenever that item is only partly on screen.
 */
using Android.Content;
using MvvmCross.DroidX.RecyclerView;
using AndroidX.RecyclerView.Widget;

namespace CyleRia.FireTV.Helpers
{
    public class OnlyFullyVisibleItemsLayoutManager : MvxGuardedLinearLayoutManager
    {
        public OnlyFullyVisibleItemsLayoutManager(Context context) : base(context)
        {
        }

        public override void OnLayoutCompleted(RecyclerView.State state)
        {
            base.OnLayoutCompleted(state);

            if (!IsLastVisible())
            {
                RemoveView(FindViewByPosition(FindLastVisibleItemPosition()));
            }
        }

        /// <summary>
        /// Example: last fully visible 4 and last visible 5 give false. An empty list returns -1
        /// for both, which counts as visible.
        /// </summary>
        private bool IsLastVisible()
        {
            var lastVisibleItem = FindLastCompletelyVisibleItemPosition();
            var itemsShown = FindLastVisibleItemPosition();

            return lastVisibleItem >= itemsShown;
        }
    }
}
