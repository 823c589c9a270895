/*
 * Shows favorite classes as a vertical grid, with filter option rows and a keyword search box, in
 * the menu host's navigation container. The grid adapter takes the view model's YogaClasses and is
 * rebound, with a scroll to the top, whenever that property changes. A scroll listener gets the
 * same view model. Typing only sets a flag, and the search command runs when the search box loses
 * focus after an edit.
 */
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.Leanback.Widget;
using AndroidX.RecyclerView.Widget;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using CyleRia.FireTV.Contracts;
using CyleRia.FireTV.Helpers;
using CyleRia.FireTV.Helpers.Adapters;
using CyleRia.FireTV.ViewModels;
using CyleRia.FireTV.Views.Common;
using System;

namespace CyleRia.FireTV.Views
{
    [MvxFragmentPresentation(ActivityHostViewModelType = typeof(MenuHostPageViewModel), FragmentContentId = Resource.Id.navigationContainerContent, AddToBackStack = false)]
    public class FavoritesFragment : FragmentBase<FavoritesFragmentViewModel>
    {
        /// <summary>
        /// Set by any text change and cleared when a search starts, so leaving the box without
        /// typing sends no search.
        /// </summary>
        private bool _hasSearchTextChanged;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = this.BindingInflate(Resource.Layout.classesCategoryFragment, null);

            VerticalGridView verticalGridView = view.FindViewById<VerticalGridView>(Resource.Id.verticalGridView);
            var allClassesListAdapter = new AllClassesRowRecyclerAdapter((IMvxAndroidBindingContext)BindingContext, BindingContext.DataContext as FavoritesFragmentViewModel);
            allClassesListAdapter.ItemTemplateSelector = (new MvxDefaultTemplateSelector(Resource.Layout.all_classes_card_layout));
            allClassesListAdapter.ItemsSource = ViewModel?.YogaClasses;
            verticalGridView.SetAdapter(allClassesListAdapter);

            // Zero window and item offset percentages align the focused row's top with the top of
            // the grid as the remote moves through it.
            verticalGridView.WindowAlignment = BaseGridView.WindowAlignmentNoEdge;
            verticalGridView.WindowAlignmentOffsetPercent = 0;
            verticalGridView.WindowAlignmentOffset = 0;
            verticalGridView.ItemAlignmentOffsetPercent = 0;
            // The spacing is Density times 10, truncated to an int. For example, a Density of 1.5
            // gives 15.
            verticalGridView.SetItemSpacing((int)(FireTVConstants.Density * 10));

            // A newly assigned YogaClasses collection resets the grid to position 0 and is handed
            // to the adapter. Other property changes are ignored.
            ViewModel.PropertyChanged += (s, e) =>
            {
                if(e.PropertyName == "YogaClasses")
                {
                    verticalGridView.ScrollToPosition(0);
                    allClassesListAdapter.ItemsSource = ViewModel?.YogaClasses;
                }
            };

            var classesScrollListener = new ClassesRecyclerViewOnScrollListener(verticalGridView.GetLayoutManager(),
					BindingContext.DataContext as FavoritesFragmentViewModel);

            verticalGridView.AddOnScrollListener(classesScrollListener);

            // Each filter row gets a one-span horizontal grid, which makes a single scrolling row,
            // and its own adapter. ReloadOnAllItemsSourceSets makes that adapter reload whenever
            // its ItemsSource is assigned.
            int[] filterOptionRvIds = { Resource.Id.level, Resource.Id.intensity, Resource.Id.duration, Resource.Id.equipment, Resource.Id.style };
            foreach (var rvId in filterOptionRvIds)
            {
                MvxRecyclerView filterOptionItemRv = view.FindViewById<MvxRecyclerView>(rvId);
                MvxGuardedGridLayoutManager layoutManager = new MvxGuardedGridLayoutManager(Activity, 1);
                layoutManager.Orientation = LinearLayoutManager.Horizontal;
                filterOptionItemRv.SetLayoutManager(layoutManager);
                filterOptionItemRv.Adapter = new FilterOptionItemRecyclerAdapter((IMvxAndroidBindingContext)BindingContext, filterOptionItemRv, Context)
                {
                    ReloadOnAllItemsSourceSets = true
                };
            }

            var searchEditText = view.FindViewById<EditText>(Resource.Id.search_keyword_input);
            searchEditText.FocusChange += SearchEditText_FocusChange;
            searchEditText.TextChanged += SearchEditText_TextChanged;
            return view;
        }

        private void SearchEditText_TextChanged(object sender, TextChangedEventArgs e)
        {
            _hasSearchTextChanged = true;
        }

        /// <summary>
        /// The flag is cleared before the await, so losing focus again during the search does not
        /// repeat it unless the text changed in between.
        /// </summary>
        private async void SearchEditText_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (!e.HasFocus && _hasSearchTextChanged)
            {
                _hasSearchTextChanged = false;
                await ViewModel.SearchByKeywordCommand.ExecuteAsync();
            }
        }
    }
}
