/*
 * Exposes the teacher options of the shared filter for toggling. Prepare picks the first category
 * whose Type is Teacher and publishes its option list as Teachers. SelectTeacherCommand flips one
 * option's IsSelected, and ClearFilterCommand unsets every option, so the selection state stays on
 * the filter's own option objects.
 */
using Acr.UserDialogs;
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
    public class TeacherFilterFragmentViewModel : BaseFilterFragmentViewModel
    {

        private List<FilterOptionItemModel> _teachers;

        public List<FilterOptionItemModel> Teachers
        {
            get => _teachers;
            set => SetProperty(ref _teachers, value);
        }

        public TeacherFilterFragmentViewModel(IMvxNavigationService mvxNavigationService) : base(mvxNavigationService)
        {
        }

        public override void Prepare(Dictionary<string, object> parameter)
        {
            base.Prepare(parameter);
            // With no Teacher category, Teachers is null, and ClearFilterCommand then returns
            // without doing anything.
            Teachers = Filter?.FilterCategories?.FirstOrDefault(item => item.Type==Core.Models.Enums.FilterType.Teacher)?.FilterOptions;
        }

        /// <summary>
        /// Errors from base initialization are logged and not rethrown.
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

        public IMvxCommand<FilterOptionItemModel> SelectTeacherCommand
        {
            get
            {
                // Toggling the same item twice restores its original state. The item must not be
                // null.
                return new MvxCommand<FilterOptionItemModel>((item) =>
                {
                    item.IsSelected = !item.IsSelected;
                });
            }
        }

        public override IMvxCommand ClearFilterCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    if (Teachers == null) return;
                    foreach(FilterOptionItemModel t in Teachers)
                        t.IsSelected = false;
                });
            }
        }
    }
}
