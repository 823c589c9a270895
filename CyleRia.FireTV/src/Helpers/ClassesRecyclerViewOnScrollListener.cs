/*
 * Loads more classes as remote-control focus nears the end of a list. On every scroll it compares
 * the focused item's adapter position with the last position and with a page count derived from
 * the view model's class total, then awaits the view model's load command, while a flag keeps
 * loads from overlapping.
 */
using Android.Runtime;
using AndroidX.RecyclerView.Widget;
using CyleRia.Core.Models.Views;
using CyleRia.FireTV.ViewModels;

namespace CyleRia.FireTV.Helpers
{
    public class ClassesRecyclerViewOnScrollListener : RecyclerView.OnScrollListener
    {
        RecyclerView.LayoutManager LayoutManager;
        BaseClassesFragmentViewModel ViewModel;

        public ClassesRecyclerViewOnScrollListener(RecyclerView.LayoutManager layoutManager, BaseClassesFragmentViewModel viewModel)
        {
            LayoutManager = layoutManager;
            ViewModel = viewModel;
        }

        private bool _isLoading = false;

        public override async void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);

            var adapter = recyclerView.GetAdapter();

            int totalItemCount = adapter.ItemCount - 1;

            // Pages of four, rounded up, minus one: 10 classes give 10 / 4 = 2, the remainder of 2
            // makes 3, and the result is 2.
            int totalPageNumber = (ViewModel.TotalClasses / 4);
            if (ViewModel.TotalClasses % 4 != 0)
                totalPageNumber++;
            totalPageNumber--;


            // Nothing loads unless a child holds focus, since the check works from the focused
            // position.
            if (LayoutManager.FocusedChild != null)
            {
                var focusedItemPosition = LayoutManager.GetPosition(LayoutManager.FocusedChild);
                var focusedItemPositionDifferenceFromEnd = totalItemCount - focusedItemPosition;

                if (focusedItemPositionDifferenceFromEnd < 1 && totalItemCount < totalPageNumber && !_isLoading)
                {
                    // The flag stays set across the await, so scroll events that arrive during a
                    // load start no second load.
                    _isLoading = true;
                    await ViewModel.LoadMoreClassesCommand.ExecuteAsync();
                    _isLoading = false;
                }
            }
        }
    }
}
