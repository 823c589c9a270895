/*
 * Shows a status and message passed in through navigation, and reports through the static Accepted
 * event whether the shown outcome was a success. A caller subscribes to Accepted and then
 * navigates here with a (status, message, isSuccess) tuple. Prepare copies that tuple into the
 * bindable properties and the flag before the view binds. When the view is destroyed while
 * finishing, the stored flag is raised to every subscriber.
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

    public class AcceptMessageFragmentViewModel : MvxViewModel<(string status, string message, bool isSuccess)>
    {
        #region Fields

        /// <summary>
        /// Not bound to the view; it only carries the flag from Prepare to the Accepted event.
        /// </summary>
        private bool _isSuccess;
        private readonly IMvxNavigationService _navigationService;
        private string _message;
        private string _status;

        #endregion

        #region Events

        /// <summary>
        /// Static, so all instances share it, and nothing here removes handlers: each subscriber
        /// stays attached until it detaches itself.
        /// </summary>
        public static event EventHandler<bool> Accepted;

        #endregion

        #region Constructors
        public AcceptMessageFragmentViewModel(IMvxNavigationService navigationService)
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
        
        public string Status
        {
            get => _status;
            set => SetProperty(ref _status, value);
        }

        #endregion

        #region Commands

        public virtual IMvxAsyncCommand BackButtonCommand
        {
            get
            {
                return new MvxAsyncCommand(async () =>
                {
                    await _navigationService.Close(this);
                });
            }
        }

        #endregion

        #region Methods


        #region ViewModel Navigation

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

        public override void Prepare((string status, string message, bool isSuccess) parameter)
        {
            Status = parameter.status;
            Message = parameter.message;
            _isSuccess = parameter.isSuccess;
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing)
            {
                // Raised on teardown rather than in the back command, so closing by any route
                // reports the flag. ViewDisappearing is called explicitly before the base teardown
                // runs.
                Accepted?.Invoke(this, _isSuccess);
                ViewDisappearing();
            }

            base.ViewDestroy(viewFinishing);
        }

        #endregion

        #endregion
    }
}
