/*
 * Drives a two-level focus filter: the category list comes from Filter.FilterFocuseGroups, and the
 * options of the chosen category are exposed as Focuses. Prepare marks the first category selected
 * and shows its options. SelectCategoryCommand swaps the visible option list, and
 * SelectFocusCommand toggles one option. Selection lives in the IsSelected flags of the category
 * and option objects themselves, which belong to the lists read from Filter, so picks survive
 * switching between categories.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CyleRia.Core.Helpers;
using CyleRia.Core.Models.Views;

namespace CyleRia.FireTV.ViewModels.AllClasses
{
    public class FocusFilterFragmentViewModel : BaseFilterFragmentViewModel
    {

        private List<FilterCategoryModel> _categories;
        private List<FilterOptionItemModel> _focuses;

        public List<FilterCategoryModel> Categories
        {
            get => _categories;
            set => SetProperty(ref _categories, value);
        }
        public List<FilterOptionItemModel> Focuses
        {
            get => _focuses;
            set => SetProperty(ref _focuses, value);
        }

        public FocusFilterFragmentViewModel(IMvxNavigationService mvxNavigationService) : base(mvxNavigationService)
        {
        }

        /// <summary>
        /// Clears the options of every category, not only the visible one, and leaves the category
        /// selection as it is. The getter builds a new command on each access.
        /// </summary>
        public override IMvxCommand ClearFilterCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    if (Categories == null) return;
                    foreach (FilterCategoryModel c in Categories)
                        if (c.FilterOptions != null)
                            foreach (FilterOptionItemModel f in c.FilterOptions)
                                f.IsSelected = false;
                });
            }
        }

        /// <summary>
        /// Filter is read only after base.Prepare has run. With no groups, Categories and Focuses
        /// stay null and no category is marked.
        /// </summary>
        public override void Prepare(Dictionary<string, object> parameter)
        {
            base.Prepare(parameter);
            Categories = Filter?.FilterFocuseGroups;
            FilterCategoryModel category = Categories?.FirstOrDefault();
            Focuses = category?.FilterOptions;
            if(category != null)
                category.IsSelected = true;
        }

        /// <summary>
        /// Exceptions from base initialization are logged and not rethrown.
        /// </summary>
        public override async Task Initialize()
        {
            try
            {
                await base.Initialize();
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
            }
        }

        public IMvxCommand<FilterCategoryModel> SelectCategoryCommand
        {
            get
            {
                // Deselects all categories before marking the tapped one, so only one category is
                // selected at a time. The tapped item must not be null.
                return new MvxCommand<FilterCategoryModel>((item) =>
                {
                    if (Categories != null)
                        foreach (FilterCategoryModel c in Categories)
                            c.IsSelected = false;
                    Focuses = item.FilterOptions;
                    item.IsSelected = true;
                });
            }
        }
        public IMvxCommand<FilterOptionItemModel> SelectFocusCommand
        {
            get
            {
                return new MvxCommand<FilterOptionItemModel>((item) =>
                {
                    item.IsSelected = !item.IsSelected;
                });
            }
        }

        public override void ViewDisappearing()
        {
            base.ViewDisappearing();
        }
    }
}
