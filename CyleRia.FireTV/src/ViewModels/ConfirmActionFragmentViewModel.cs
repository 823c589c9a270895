/*
 * Presents an action label and a message and reports the user's yes or no through the static
 * Confirmed event. A caller subscribes and then navigates here with an (action, message) tuple,
 * which Prepare copies into the bindable properties. YesCommand raises true and NoCommand raises
 * false, and each then closes this view model. Destroying the view while finishing raises false as
 * well.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using CyleRia.Core.Helpers;

namespace CyleRia.FireTV.ViewModels
{
    using Android.Widget;
    using MvvmCross.Navigation;
    using System.Threading.Tasks;

    public class ConfirmActionFragmentViewModel : MvxViewModel<(string action, string message)>
    {
        #region Fields

        private readonly IMvxNavigationService _navigationService;
        private string _message;
        private string _action;
        private IMvxAsyncCommand _yesCommand;
        private IMvxAsyncCommand _noCommand;

        #endregion

        #region Events

        /// <summary>
        /// Static and shared by all instances; handlers stay attached until they remove themselves.
        /// </summary>
        public static event EventHandler<bool> Confirmed;

        #endregion

        #region Constructors
        public ConfirmActionFragmentViewModel(IMvxNavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        #endregion

        #region Properties

        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }
        
        public string Action
        {
            get => _action;
            set => SetProperty(ref _action, value);
        }

        #endregion

        #region Commands

        public IMvxAsyncCommand YesCommand
        {
            get
            {
                // Created once and cached, so bindings reuse the same command instance.
                return _yesCommand ?? (_yesCommand = new MvxAsyncCommand(async () =>
                {
                    // Raised before closing, so subscribers react while this view model is still
                    // open.
                    Confirmed?.Invoke(this, true);
                    await _navigationService.Close(this);
                }));
            }
        }

        public IMvxAsyncCommand NoCommand
        {
            get
            {
                return _noCommand ?? (_noCommand = new MvxAsyncCommand(async () =>
                {
                    Confirmed?.Invoke(this, false);
                    await _navigationService.Close(this);
                }));
            }
        }

        #endregion

        #region Methods


        #region ViewModel Navigation

        /// <summary>
        /// MvvmCross calls Prepare before Initialize, so Action and Message are set by the time the
        /// view binds.
        /// </summary>
        public override void Prepare((string action, string message) parameter)
        {
            Action = parameter.action;
            Message = parameter.message;
        }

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

        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing)
            {
                // Reports false whenever the view finishes, which includes a dismissal that
                // bypasses both buttons.
                Confirmed?.Invoke(this, false);
            }

            base.ViewDestroy(viewFinishing);
        }

        #endregion

        #endregion
    }
}
