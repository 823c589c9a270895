/*
 * Shows the all-classes screen inside the menu host's container: a vertical classes grid, five
 * filter option rows and a keyword search field. OnCreateView inflates the bound layout and gives
 * the grid an adapter fed from the view model's YogaClasses. When that property is replaced, the
 * grid is re-pointed at the new list and scrolled to the top. A scroll listener and five
 * single-row horizontal filter adapters are set up, and the fragment registers itself with the
 * search field. Leaving the search field after typing runs the view model's keyword search.
 */
using System;

using Android.OS;
using Android.Views;
using Android.Content;
using AndroidX.Leanback.Widget;

using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using CyleRia.FireTV.Helpers;
using CyleRia.FireTV.ViewModels;
using CyleRia.FireTV.ViewModels.AllClasses;
using CyleRia.FireTV.Helpers.Adapters;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using CyleRia.FireTV.Controls;
using CyleRia.FireTV.Views.Common;
using AndroidX.RecyclerView.Widget;
using AndroidX.Leanback.App;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;

namespace CyleRia.FireTV.Views
{
    [MvxFragmentPresentation(typeof(MenuHostPageViewModel), Resource.Id.allClasessEePageContainer, AddToBackStack = false)]
    public class AllClassesFragment : FragmentBase<AllClassesFragmentViewModel>, UserAwareEditText.UserListener
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // The layout is inflated through MvvmCross with no parent, so its bindings attach to
            // this fragment's binding context.
            var view = this.BindingInflate(Resource.Layout.all_classes_screen, null);

            var classesGridView = view.FindViewById<VerticalGridView>(Resource.Id.allclasses_list);

            var allClassesListAdapter = new AllClassesRowRecyclerAdapter((IMvxAndroidBindingContext)BindingContext, BindingContext.DataContext as AllClassesFragmentViewModel);
            allClassesListAdapter.ItemTemplateSelector = new MvxDefaultTemplateSelector(Resource.Layout.all_classes_screen_list_item);
            allClassesListAdapter.ItemsSource = this.ViewModel?.YogaClasses;
            classesGridView.SetAdapter(allClassesListAdapter);

            // NoEdge alignment with 0% offset keeps the focused row at the top of the window, and
            // edge items are not treated specially.
            classesGridView.WindowAlignment = BaseGridView.WindowAlignNoEdge;
            classesGridView.WindowAlignmentOffsetPercent = 0;
            classesGridView.WindowAlignmentOffset = 0;
            classesGridView.ItemAlignmentOffsetPercent = 0;
            // Density is cast to int before multiplying, so a density of 1.5 gives 1 × 10 = 10 px
            // of spacing.
            classesGridView.SetItemSpacing(((int)FireTVConstants.Density) * 10);

            // Only a replacement of the YogaClasses property is handled here; the scroll to 0 runs
            // before the new source is set.
            ViewModel.PropertyChanged += async (s, e) =>
            {
                if (e.PropertyName == nameof(ViewModel.YogaClasses))
                {
                    classesGridView.ScrollToPosition(0);
                    allClassesListAdapter.ItemsSource = this.ViewModel?.YogaClasses;
                }
            };

            // The listener receives the grid's own layout manager and the same view model, so it
            // works on the grid's scroll position.
            var scrollListener = new ClassesRecyclerViewOnScrollListener(classesGridView.GetLayoutManager(), BindingContext.DataContext as AllClassesFragmentViewModel);
            classesGridView.AddOnScrollListener(scrollListener);

            // Each filter row gets its own one-span grid layout manager set horizontal, which lays
            // its items out as a single row.
            var filterOptionTypesRecyclerView = new int[] { Resource.Id.filterOptionTypesRecyclerView, Resource.Id.filterDurationOptionTypesRecyclerView, Resource.Id.filterInstructorOptionTypesRecyclerView, Resource.Id.filterFocusOptionTypesRecyclerView, Resource.Id.filterSortOptionTypesRecyclerView};
            foreach (var filterRecyclerView in filterOptionTypesRecyclerView)
            {
                var verticalFilterGridView = view.FindViewById<MvxRecyclerView>(filterRecyclerView);
                var horizontalLayout = new MvvmCross.DroidX.RecyclerView.MvxGuardedGridLayoutManager(Activity, 1)
                {
                    Orientation = Android.Widget.LinearLayout.Horizontal
                };
                verticalFilterGridView.SetLayoutManager(horizontalLayout);
                // ReloadOnAllItemsSourceSets makes the adapter reload on every ItemsSource
                // assignment, even when the same collection is assigned again.
                verticalFilterGridView.Adapter = new FilterOptionItemRecyclerAdapter((IMvxAndroidBindingContext)BindingContext, verticalFilterGridView, Context)
                {
                    ReloadOnAllItemsSourceSets = true
                };
            }

            var userAwareEditText = view.FindViewById<UserAwareEditText>(Resource.Id.classes_keyword_search_text);
            userAwareEditText.SetUserListener(this);

            return view;
        }

        /// <summary>
        /// The search command runs only when the user typed while focused, and it is given no
        /// parameter.
        /// </summary>
        public async void UserHasLeft(UserAwareEditText userAwareEditText, bool textWasEdited)
        {
            if (textWasEdited)
            {
                await ViewModel.SearchByKeywordCommand.ExecuteAsync(null);
            }
        }
    }
}
