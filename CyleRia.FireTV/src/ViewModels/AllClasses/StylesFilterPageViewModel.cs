/*
 * Shows the style options of the shared filter and lets each be toggled. Prepare takes the option
 * list of the first category whose Type is Style. SelectStyleCommand flips one item's IsSelected
 * and ClearFilterCommand clears them all, and both act on the filter's own option objects, so the
 * selection is kept in the filter.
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
    public class StylesFilterPageViewModel : BaseFilterFragmentViewModel
    {
        private List<FilterOptionItemModel> _styles;

        public List<FilterOptionItemModel> Styles
        {
            get => _styles;
            set => SetProperty(ref _styles, value);
        }

        public StylesFilterPageViewModel(IMvxNavigationService mvxNavigationService) : base(mvxNavigationService)
        {
        }

        public override void Prepare(Dictionary<string, object> parameter)
        {
            base.Prepare(parameter);
            // Styles is null when Filter, its categories or a Style category is missing;
            // ClearFilterCommand then returns at once.
            Styles = Filter?.FilterCategories?.FirstOrDefault(item => item.Type==Core.Models.Enums.FilterType.Style)?.FilterOptions;
        }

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

        public override IMvxCommand ClearFilterCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    if (Styles == null) return;
                    foreach(FilterOptionItemModel t in Styles)
                        t.IsSelected = false;
                });
            }
        }

        public IMvxCommand<FilterOptionItemModel> SelectStyleCommand
        {
            get
            {
                // Each getter call builds a fresh command. The item passed in must not be null.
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
