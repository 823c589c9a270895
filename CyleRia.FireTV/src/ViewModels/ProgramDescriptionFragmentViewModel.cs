/*
 * Displays a program's name and description. Both arrive as a tuple in Prepare and are copied into
 * bindable properties. The back command closes this view model through the navigation service.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using CyleRia.Core.Helpers;

namespace CyleRia.FireTV.ViewModels
{
    public class ProgramDescriptionFragmentViewModel : MvxViewModel<(string name, string description)>
    {
        #region Fields

        private readonly IMvxNavigationService _navigationService;
        private string _name;
        private string _description;

        #endregion Fields

        #region Properties

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        #endregion Properties

        #region Commands

        /// <summary>
        /// Because this is expression-bodied, each read builds a new command instead of returning a
        /// cached one. The command closes this view model.
        /// </summary>
        public virtual IMvxAsyncCommand BackButtonCommand => new MvxAsyncCommand(async () =>
        {
            await _navigationService.Close(this);
        });

        #endregion Commands

        public ProgramDescriptionFragmentViewModel(IMvxNavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        /// <summary>
        /// The tuple comes from ProgramDetailsPageViewModel.ReadMoreCommand in the order (name,
        /// description). Null values are assigned unchanged.
        /// </summary>
        public override void Prepare((string name, string description) parameter)
        {
            Name = parameter.name;
            Description = parameter.description;
        }

        /// <summary>
        /// Failures in base initialization are only logged, and the fragment still shows the
        /// prepared text.
        /// </summary>
        public async override Task Initialize()
        {
            try
            {
                await base.Initialize();
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }
    }
}
