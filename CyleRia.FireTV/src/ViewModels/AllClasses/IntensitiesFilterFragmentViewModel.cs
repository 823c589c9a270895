/*
 * Lists the intensity options of the shared filter and lets each be toggled on or off. Prepare
 * takes the option list of the first category whose Type is Intensity and gives each option an
 * image name derived from its title. ClearFilterCommand and SelectIntensityCommand then flip
 * IsSelected on those same objects, so the selection is held in the filter's own option items.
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
    public class IntensitiesFilterFragmentViewModel : BaseFilterFragmentViewModel
    {
        private List<FilterOptionItemModel> _intensities;

        public List<FilterOptionItemModel> Intensities
        {
            get => _intensities;
            set => SetProperty(ref _intensities, value);
        }

        public IntensitiesFilterFragmentViewModel(IMvxNavigationService mvxNavigationService)
            : base(mvxNavigationService)
        {
        }

        public override void Prepare(Dictionary<string, object> parameter)
        {
            base.Prepare(parameter);
            // When there is no Intensity category, Intensities is null and the loop below is
            // skipped. The list is the filter's own list, not a copy, so ImageUrl is written onto
            // the filter's items.
            Intensities = Filter?.FilterCategories?.FirstOrDefault(item => item.Type==Core.Models.Enums.FilterType.Intensity)?.FilterOptions;
            if (_intensities != null)
                foreach (FilterOptionItemModel i in _intensities)
                    i.ImageUrl = ConvertTitleToImage(i.Title);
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
                    if (Intensities != null)
                        foreach (FilterOptionItemModel i in Intensities)
                            i.IsSelected = false;
                });
            }
        }

        public IMvxCommand<FilterOptionItemModel> SelectIntensityCommand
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

        /// <summary>
        /// Maps the four known titles to the resource names ic_drop_1 to ic_drop_4. Any other
        /// title, including null, falls to ic_drop_0. For example, "Bring a Towel" gives ic_drop_4.
        /// </summary>
        private string ConvertTitleToImage(string name)
        {
            switch (name)
            {
                case "Ahhhhhh":
                    return "ic_drop_1";
                case "Everyday Namaste":
                    return "ic_drop_2";
                case "You'll Feel It":
                    return "ic_drop_3";
                case "Bring a Towel":
                    return "ic_drop_4";
                default:
                    return "ic_drop_0";
            }
        }
    }
}
