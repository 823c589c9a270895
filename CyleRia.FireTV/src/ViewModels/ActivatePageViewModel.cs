/*
 * Backs an activation screen that offers three navigation choices: logging in, registering, or
 * entering an activation code. Initialize runs the base setup and marks the screen as initialized
 * only when that succeeds. Any exception is logged instead of propagating. Each command is built
 * lazily on first read and then reused.
 */
using System;
using CyleRia.FireTV.ViewModels.Common;
using MvvmCross.Navigation;
using System.Threading.Tasks;
using MvvmCross.Commands;
using CyleRia.Core.Helpers;

namespace CyleRia.FireTV.ViewModels
{
    public class ActivatePageViewModel : ViewModelBase
    {
        public ActivatePageViewModel(IMvxNavigationService navigationService) : base(navigationService) { }

        /// <summary>
        /// _initializedWithoutErrors stays false if base.Initialize throws, because the assignment
        /// comes after the await.
        /// </summary>
        public override async Task Initialize()
        {
            try
            {
                await base.Initialize();
                _initializedWithoutErrors = true;
            }
            catch (Exception exception)
            {
                LogHelper.Error(exception);
            }
        }

        private IMvxAsyncCommand _navigateToLoginCommand;
        public IMvxAsyncCommand NavigateToLoginCommand
        {
            get
            {
                // The ?? keeps the first instance, so every binding that reads the property gets
                // the same command object. The other two commands follow the same pattern.
                _navigateToLoginCommand = _navigateToLoginCommand ?? new MvxAsyncCommand(async () =>
                {
                    await _navigationService.Navigate<LoginPageViewModel>();
                });
                return _navigateToLoginCommand;
            }
        }

        private IMvxAsyncCommand _navigateToRegisterCommand;
        public IMvxAsyncCommand NavigateToRegisterCommand
        {
            get
            {
                _navigateToRegisterCommand = _navigateToRegisterCommand ?? new MvxAsyncCommand(async () =>
                {
                    await _navigationService.Navigate<RegisterPageViewModel>();
                });
                return _navigateToRegisterCommand;
            }
        }

        private IMvxAsyncCommand _navigationToActivationCodeCommand;
        public IMvxAsyncCommand NavigationToActivationCodeCommand
        {
            get
            {
                _navigationToActivationCodeCommand = _navigationToActivationCodeCommand ?? new MvxAsyncCommand(async () =>
                {
                    await _navigationService.Navigate<ActivationCodePageViewModel>();
                });
                return _navigationToActivationCodeCommand;
            }
        }
    }
}
