/*
 * Fetches an activation code to display and, while the page is visible, polls its status on each
 * timer tick. It replaces the code when the code is no longer pending or has expired. Initialize
 * loads the code and wires the timer handler, and ViewAppearing and ViewDisappearing start and
 * stop the timer, so polling runs only between those two calls. The initial load and every poll
 * share the IsLoading flag.
 */
using Android.Content.PM;
using MvvmCross.Navigation;
using System;
using System.Threading.Tasks;
using System.Timers;
using CyleRia.Core.Helpers;
using CyleRia.Core.Models.Api;
using CyleRia.FireTV.ViewModels.Common;

namespace CyleRia.FireTV.ViewModels
{
    public class ActivationCodePageViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, not on the UI thread.
        /// </summary>
        private Timer _timer;
        private CodeActivationApiModel _activationCode;

        #endregion

        #region Constructors

        public ActivationCodePageViewModel(IMvxNavigationService navigationService) : base(navigationService)
        {
            _timer = new Timer();
        }

        #endregion

        #region Properties

        public CodeActivationApiModel ActivationCode
        {
            get => _activationCode;
            set => SetProperty(ref _activationCode, value);
        }

        #endregion

        #region Methods

        #region ViewModel Navigation

        public async override Task Initialize()
        {
            try
            {
                bool hadErrors = false;
                IsLoading = true;
                await base.Initialize();

                ActivationCode = await DataManager.GetActivationCode();

                if (ActivationCode == null)
                {
                    hadErrors = true;
                }

                //Every minute, check the status of the activation code
                _timer.Interval = 60000;
                _timer.Elapsed += CheckStatus_Elapsed;

                if (!hadErrors)
                {
                    // Set only when a code came back; a null code leaves the flag false, though
                    // the timer is still wired.
                    _initializedWithoutErrors = true;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
            finally
            {
                IsLoading = false;
            }
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            _timer.Start();
        }

        public override void ViewDisappearing()
        {
            base.ViewDisappearing();
            _timer.Stop();
        }

        /// <summary>
        /// async void because it is an event handler; nothing awaits it, so exceptions are caught
        /// and logged here.
        /// </summary>
        private async void CheckStatus_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                IsLoading = true;

                var status = await DataManager?.GetActivationCodeStatus(ActivationCode?.ActivationCode);

                // A null status response also differs from "Not Activated" and triggers a refresh.
                // A code that is still pending but whose expiry time has passed is refreshed too.
                if (status?.Status != "Not Activated" || ActivationCode.ExpiredDateTimeUTC < DateTime.UtcNow)
                {
                    // A refresh is needed, likely because they received a new code due to expiration
                    var newCode = await DataManager?.GetActivationCode();
                    ActivationCode = newCode;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
            finally
            {
                IsLoading = false;
            }
        }

        #endregion

        #endregion
    }
}
