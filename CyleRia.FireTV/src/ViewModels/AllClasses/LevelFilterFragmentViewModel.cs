/*
 * View model for the level filter: it takes the option list of the Level category from the base
 * class's Filter and exposes that same list as Levels. Its commands change the IsSelected flags on
 * those shared option objects in place, so the changes show up in Filter itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using CyleRia.Core.Helpers;
using CyleRia.Core.Models.Enums;
using CyleRia.Core.Models.Views;

namespace CyleRia.FireTV.ViewModels.AllClasses
{
    public class LevelFilterFragmentViewModel : BaseFilterFragmentViewModel
    {
        List<FilterOptionItemModel> _levels;
        public List<FilterOptionItemModel> Levels 
        {
            get => _levels;
            set => SetProperty(ref _levels, value);
        }
        
        public LevelFilterFragmentViewModel(IMvxNavigationService mvxNavigationService)
            : base(mvxNavigationService)
        {
        }

        public override void Prepare(Dictionary<string, object> parameter)
        {
            base.Prepare(parameter);

            // Filter is read after base.Prepare has run. Levels stays null if there is no Filter,
            // no categories or no Level category, and ClearFilterCommand guards against that case.
            Levels = Filter?.FilterCategories?.FirstOrDefault(item => item.Type == FilterType.Level)?.FilterOptions;
        }

        public async override Task Initialize()
        {
            // Errors from the base initialization are logged and then swallowed, so they never
            // reach the caller.
            try
            {
                await base.Initialize();
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
            }
        }

        /// <summary>
        /// A new command is built on every get. It toggles the tapped option's flag on the model
        /// object itself.
        /// </summary>
        public IMvxCommand<FilterOptionItemModel> SelectLevelCommand
        {
            get
            {
                return new MvxCommand<FilterOptionItemModel>(item =>
                {
                    item.IsSelected = !item.IsSelected;
                });
            }
        }

        /// <summary>
        /// Only the Level options are reset; other filter categories keep their selections.
        /// </summary>
        public override IMvxCommand ClearFilterCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    if (Levels == null)
                    {
                        return;
                    }

                    foreach (var item in Levels)
                    {
                        item.IsSelected = false;
                    }
                });
            }
        }

        public override void ViewDisappearing()
        {
            base.ViewDisappearing();
        }
    }
}
