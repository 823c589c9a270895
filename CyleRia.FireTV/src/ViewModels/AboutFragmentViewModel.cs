/*
 * Drives an about screen for the signed-in account. It finishes base initialization, offers a
 * command that deactivates the account and reloads a fresh home page, and offers a command that
 * opens subscription details only for subscribed users. The confirmation handler repeats the
 * deactivation path when a confirm dialog answers yes. It shares the IsLoading flag and the
 * account and navigation services from the base class with the deactivate command.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using CyleRia.Core.Helpers;
using CyleRia.Core.Models.Enums;
using CyleRia.Core.Models.Views;
using CyleRia.FireTV.Helpers;
using CyleRia.FireTV.ViewModels.Common;

namespace CyleRia.FireTV.ViewModels
{
    public class AboutFragmentViewModel : ViewModelBase
    {
        public AboutFragmentViewModel(IMvxNavigationService navigationService)
            : base(navigationService)
        {
        }

        public override async Task Initialize()
        {
            try
            {
                await base.Initialize();

                // Set only when base initialization finished without throwing; an exception leaves
                // the flag unchanged and is only logged.
                _initializedWithoutErrors = true;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
	        }
        }

        private IMvxAsyncCommand _deactivateCommand;
        public IMvxAsyncCommand DeactivateCommand => _deactivateCommand ?? (_deactivateCommand = new MvxAsyncCommand(async () =>
        {

            // With no connection the command returns silently, without showing loading or calling
            // the server.
            if (IsInternetConnection == false)
            {
                return;
            }
			try
			{
				IsLoading = true;

                bool deactivateStatus = await DataManager.Deactivate();
                // Loading is cleared before logout and reload so the spinner is gone while
                // navigating; the finally block clears it again when Deactivate throws.
                IsLoading = false;
                if (deactivateStatus == true)
                {
                    // Only a true result from the server logs the user out and reloads the home
                    // page; false leaves the user signed in on this screen.
                    _accountManager.LogOut();
                    await _navigationService.Reload<HomePageViewModel>();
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

        }));

        private IMvxAsyncCommand _goToSubscriptionDetailsCommand;       
        public IMvxAsyncCommand GoToSubscriptionDetailsCommand => _goToSubscriptionDetailsCommand ?? (_goToSubscriptionDetailsCommand = new MvxAsyncCommand(async () =>
        {
            // Users without an access mode, or in any state other than Subscription, get no
            // navigation.
            if (AccessMode == null || AccessMode.AccessState != AccessStateEnum.Subscription)
            {
                return;
            }

            await _navigationService.Navigate<SubscriptionDetailsFragmentViewModel>();           
        }));

        private async void ConfirmActionFragmentViewModel_Confirmed(object sender, bool e)
        {
            // Unsubscribes first so one subscription handles exactly one answer; a false answer
            // does nothing else.
            ConfirmActionFragmentViewModel.Confirmed -= ConfirmActionFragmentViewModel_Confirmed;

            if (e)
            {
                if (!IsInternetConnection)
                {
                    return;
                }

                try
                {
                    IsLoading = true;

                    bool deactivateStatus = await DataManager.Deactivate();
                    IsLoading = false;
                    if (deactivateStatus)
                    {
                        _accountManager.LogOut();
                        await _navigationService.Reload<HomePageViewModel>();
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
        }
    }
}
