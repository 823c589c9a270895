/*
 * Loads program categories and programs from the data manager and groups each program under the
 * category whose Id matches its CategoryId. The result is exposed as a bindable collection. Every
 * category receives the shared navigation command, so selecting a program opens its details page.
 * The spinner flag stays on for the whole load, plus a short pause in finally.
 */
using MvvmHelpers;
using MvvmHelpers.Commands;
using MvvmHelpers.Interfaces;
using MvvmCross.Navigation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CyleRia.Core.Helpers;
using CyleRia.Core.Models.Views;
using CyleRia.FireTV.ViewModels.Common;

namespace CyleRia.FireTV.ViewModels
{
    public class ProgramsFragmentViewModel : ViewModelBase
    {
        #region Fields

        private ObservableRangeCollection<ProgramCategoryModel> _programCategories;
        private IAsyncCommand<ProgramModel> _navigateToProgramCommand;

        #endregion

        #region Properties

        #region ViewModel

        public ObservableRangeCollection<ProgramCategoryModel> ProgramCategories
        {
            get => _programCategories;
            set => SetProperty(ref _programCategories, value);
        }

        #endregion

        #endregion

        #region Constructors

        public ProgramsFragmentViewModel(IMvxNavigationService navigationService) : base(navigationService)
        { }

        public async override Task Initialize()
        {
            try
            {
                bool hadErrors = false;
                IsLoading = true;
                await base.Initialize();

                List<ProgramCategoryModel> categories = await DataManager.GetProgramCategories();

                // Without categories there is nowhere to place programs, so loading stops here;
                // the finally block still runs, delay included.
                if (categories == null)
                {
                    hadErrors = true;
                    return;
                }

                foreach (var cat in categories)
                {
                    cat.NavigateToProgramCommand = NavigateToProgramCommand;
                }

                // Published once before programs load, so bound views receive the categories
                // first; it is replaced below after grouping.
                ProgramCategories = new ObservableRangeCollection<ProgramCategoryModel>(categories);

                List<ProgramModel> programs = await DataManager.GetPrograms();

                if (programs != null)
                {
                    foreach (ProgramModel program in programs)
                    {
                        // Programs whose CategoryId matches no category are skipped, and with
                        // duplicate Ids the first match wins. For example, categories 1 and 2 plus
                        // a program with CategoryId 3 leave that program out.
                        ProgramCategoryModel programCategory = categories.FirstOrDefault(c => c.Id == program.CategoryId);
                        if (programCategory != null)
                        {
                            if (programCategory.Programs == null)
                            {
                                programCategory.Programs = new List<ProgramModel>();
                            }
                            programCategory.Programs.Add(program);
                        }
                    }

                    // A new collection instance is assigned so the property change notifies
                    // bindings; the programs were only added to plain lists inside the existing
                    // items.
                    ProgramCategories = new ObservableRangeCollection<ProgramCategoryModel>(categories);
                }
                else
                {
                    // The categories stay published, but the base success flag is left unset.
                    hadErrors = true;
                }

                if (!hadErrors)
                {
                    _initializedWithoutErrors = true;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
            finally
            {
                // Here, we just add a 300ms wait to give the spinner a chance to show for transition purposes
                await Task.Delay(300);
                IsLoading = false;
            }
        }

        #endregion

        #region Public Commands

        /// <summary>
        /// Lazily created and cached, so every category receives the same instance.
        /// </summary>
        public IAsyncCommand<ProgramModel> NavigateToProgramCommand => _navigateToProgramCommand ?? (_navigateToProgramCommand = new AsyncCommand<ProgramModel>(async item =>
        {
            await _navigationService.Navigate<ProgramDetailsPageViewModel, ProgramModel>(item);
        }));

        #endregion
    }
}
