/*
 * Collects a username and password, checks that both are filled in, and then awaits
 * DataManager.Login. A non-blank result refreshes the access state and reloads the home page. A
 * blank result or a thrown exception shows an error message through
 * AcceptMessageFragmentViewModel. Validation messages are republished through Errors on every
 * login attempt.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using MvvmValidation;
using CyleRia.Core.Helpers;
using CyleRia.FireTV.Helpers;
using CyleRia.FireTV.ViewModels.Common;

namespace CyleRia.FireTV.ViewModels
{
    public class LoginPageViewModel : ViewModelBase
    {
        private string _username;
        private string _password;
        /// <summary>
        /// Holds the messages from the last Validate call, replaced as a whole each time.
        /// </summary>
        private ObservableDictionary<string, string> _errors;
        private IMvxAsyncCommand _loginCommand;
        #region Constructor

        public LoginPageViewModel(IMvxNavigationService navigationService) : base(navigationService)
        {
        }

        #endregion
        
        public string Username
        {
            get => _username;
            set => SetProperty(ref _username, value);
        }

        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }
        
        public ObservableDictionary<string, string> Errors
        {
            get => _errors;
            set => SetProperty(ref _errors, value);
        }
        
        /// <summary>
        /// Login
        /// </summary>
        public IMvxAsyncCommand LoginCommand
        {
            // Created on first access and cached, so every binding shares one command instance.
            get => _loginCommand ?? (_loginCommand = new MvxAsyncCommand(async () =>
            {
                // Stops before any network call when a field is empty; Errors already holds the
                // messages.
                if (!Validate())
                    return;

                IsLoading = true;
                // Starts as null so a throw from Login counts as failure in the finally block.
                string result = null;
                try
                {
                    result = await DataManager.Login(false, Username, Password);
                    IsLoading = false;
                    if (!String.IsNullOrWhiteSpace(result))
                    {
                        // If this or the reload throws, result is already non-blank, so the
                        // exception is only logged and no error message appears.
                        await AccessManager.UpdateAccessState();
                        await NavigationExtension.Reload<HomePageViewModel>(_navigationService);
                    }
                }
                catch (Exception ex)
                {
                    ex.Error();
                }
                finally
                {
                    IsLoading = false;
                    // Covers both a blank login result and an exception thrown by Login itself.
                    if (string.IsNullOrWhiteSpace(result))
                    {
                        var title = "Error";
                        var message =
                            "An error occurred during authorization. Check the correctness of the entered data and try again!";
                        await _navigationService.Navigate<AcceptMessageFragmentViewModel, (string Title, string Message, bool IsConfirmed)>((title, message, false));
                    }
                }
            }));
        }

        private async void AcceptMessageFragmentViewModel_Accepted(object sender, bool e)
        {
            // Detaches before doing any work, so each subscription reacts to only one Accepted
            // event.
            AcceptMessageFragmentViewModel.Accepted -= AcceptMessageFragmentViewModel_Accepted;
            if (e)
            {
                await AccessManager.UpdateAccessState();
                await NavigationExtension.Reload<HomePageViewModel>(_navigationService);
            }
        }

        public override async Task Initialize()
        {
            try
            {
                await base.Initialize();
                // Stays false when base initialization throws.
                _initializedWithoutErrors = true;
            }
            catch (Exception e)
            {
                e.Error();
            }
        }
        
        private bool Validate()
        {
            // A new validator on each call keeps rules from piling up across repeated login
            // attempts.
            var validator = new ValidationHelper();

            validator.AddRequiredRule(() => Username, "Username is required.");
            validator.AddRequiredRule(() => Password, "Password is required.");
            
            var resultLogin = validator.ValidateAll();

            // Replaced even when valid, so earlier messages are cleared once both fields are
            // filled.
            Errors = resultLogin.AsObservableDictionary();

            return resultLogin.IsValid;
        }
    }
}
