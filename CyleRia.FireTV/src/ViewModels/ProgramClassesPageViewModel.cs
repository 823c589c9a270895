/*
 * Shows the classes of one program as rows and opens class details when a class is chosen. Prepare
 * assigns Program through its setter. The setter regroups the program's classes into YogaClasses.
 * Initialize then records a tracking event with the program name. ItemSelected sends the class and
 * the program name to the details page, and a flag stops overlapping navigations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmHelpers;
using CyleRia.Core.Helpers;
using CyleRia.Core.Models.Views;
using CyleRia.FireTV.Helpers;
using CyleRia.FireTV.ViewModels.Common;

namespace CyleRia.FireTV.ViewModels
{
    public class ProgramClassesPageViewModel : ViewModelBase<ProgramModel>
    {

        #region Fields

        /// <summary>
        /// Re-entrancy guard for ItemSelected, so a double press starts only one navigation.
        /// </summary>
        private bool _processing = false;
        private ProgramModel _program;
        /// <summary>
        /// Each inner list is one group produced by Batch in the Program setter.
        /// </summary>
        private ObservableRangeCollection<List<ClassModel>> _yogaClasses;
        private IMvxAsyncCommand<ClassModel> _selectClassItemCommand;

        #endregion Fields

        #region Properties

        public ProgramModel Program
        {
            get => _program;
            set
            {
                SetProperty(ref _program, value);
                // When the program or its class list is null, YogaClasses keeps whatever value it
                // had before.
                if (_program != null && _program.YogaClasses != null)
                {
                    // Batch is called with size 5, and each group is turned into a List that forms
                    // one entry of the collection.
                    YogaClasses = new ObservableRangeCollection<List<ClassModel>>(_program.YogaClasses.Batch(5, i => i.ToList()));
                }
            }
        }

        public ObservableRangeCollection<List<ClassModel>> YogaClasses
        {
            get => _yogaClasses;
            set => SetProperty(ref _yogaClasses, value);
        }

        #endregion Properties

        #region Commands

        /// <summary>
        /// Created on first access and then cached, so the view always binds to the same command
        /// instance.
        /// </summary>
        public IMvxAsyncCommand<ClassModel> SelectClassItemCommand => _selectClassItemCommand ??= new MvxAsyncCommand<ClassModel>(ItemSelected);

        #endregion Commands

        public ProgramClassesPageViewModel(IMvxNavigationService navigationService)
            : base(navigationService)
        {
        }

        public override void Prepare(ProgramModel parameter)
        {
            // Goes through the property setter rather than the field, so YogaClasses is built
            // before Initialize runs.
            Program = parameter;
        }

        public async override Task Initialize()
        {
            try
            {
                // ConfigureAwait(true) resumes on the captured context, so the later state changes
                // happen there.
                await base.Initialize().ConfigureAwait(true);
                // Program?.Name sends null when no program was prepared. If base initialization
                // throws, no event is sent and _initializedWithoutErrors stays false.
                _trackerService.TrackEvent(ConstantHelper.TrackerEvents.AF_PROGRAM_CLASSES, new Dictionary<string, string>() { { ConstantHelper.TrackerEvents.Parameters.PROGRAM_NAME, Program?.Name } });
                _initializedWithoutErrors = true;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        private async Task ItemSelected(ClassModel value)
        {
            if (_processing)
            {
                return;
            }

            _processing = true;

            if (value != null)
            {
                // The program name under NavigatedFromProgram tells the details page which program
                // it came from.
                var navParams = new Dictionary<string, object> { { ConstantHelper.ClassParameter, value }, { ConstantHelper.NavigatedFromProgram, Program?.Name } };
                await _navigationService.Navigate<ClassDetailsPageViewModel, Dictionary<string, object>>(navParams);
            }

            _processing = false;
        }
    }
}
