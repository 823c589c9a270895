/*
 * Collects sign-up details into a UserModel, validates them into a field-to-message error
 * dictionary, and registers the user through the data manager. Each outcome is shown through
 * AcceptMessageFragmentViewModel. This class subscribes to that type's static Accepted event
 * before each navigation and unsubscribes inside the handler. Accepting a success message triggers
 * an automatic login and a reload of the home page, and a failed login shows a warning whose
 * dismissal closes this page. Tracker events mark the start of sign-up in Initialize and its
 * completion after a successful register.
 */
using Android.Content.PM;
using Android.Widget;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmValidation;
using Org.Json;
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using CyleRia.Core.Helpers;
using CyleRia.Core.Models.Api;
using CyleRia.Core.Models.Views;
using CyleRia.FireTV.Helpers;
using CyleRia.FireTV.ViewModels.Common;

namespace CyleRia.FireTV.ViewModels
{
    public class RegisterPageViewModel : ViewModelBase
    {
        #region Fields

        private UserModel _user;
        private ObservableDictionary<string, string> _errors;
        private IMvxAsyncCommand _registerCommand;

        #endregion

        #region Constructors

        public RegisterPageViewModel(IMvxNavigationService navigationService) : base(navigationService)
        {
            // Created up front so bindings have a target for every field before anything is typed.
            User = new UserModel();
        }

        #endregion

        #region Properties

        #region ViewModel

        public UserModel User
        {
            get => _user;
            set => SetProperty(ref _user, value);
        }

        public ObservableDictionary<string, string> Errors
        {
            get => _errors;
            set => SetProperty(ref _errors, value);
        }

        #endregion

        #region Commands

        public IMvxAsyncCommand RegisterCommand
        {
            get
            {
                return _registerCommand ?? (_registerCommand = new MvxAsyncCommand(async () =>
                {
                    // Failed validation returns before IsLoading is touched and leaves its
                    // messages in Errors for the view.
                    if (!Validate())
                    {
                        return;
                    }

                    IsLoading = true;

                    var result = false;

                    try
                    {
                        result = await DataManager.Register(User);
                        IsLoading = false;

                        if (result)
                        {
                            _trackerService.TrackEvent(ConstantHelper.TrackerEvents.FG_COMPLETE_SIGNUP);

                            var title = "Success";
                            var message = "Welcome!";
                            // Subscribed just before navigating, so the handler fires when this
                            // message view finishes and passes true.
                            AcceptMessageFragmentViewModel.Accepted += RegisterMessageFragmentViewModel_Accepted;
                            await _navigationService.Navigate<AcceptMessageFragmentViewModel, (string status, string message, bool isSuccess)>((title, message, true));
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Error(ex);
                    }
                    finally
                    {
                        IsLoading = false;

                        // result is still false when Register returned false or threw, so both
                        // cases reach the error message. If navigation throws after a true result,
                        // no error message is shown.
                        if (!result)
                        {
                            var title = "Error";
                            var message = "An error occurred during registration. Please try again!";
                            // The same handler is attached, but the message carries false, so the
                            // handler only unsubscribes.
                            AcceptMessageFragmentViewModel.Accepted += RegisterMessageFragmentViewModel_Accepted;
                            await _navigationService.Navigate<AcceptMessageFragmentViewModel, (string status, string message, bool isSuccess)>((title, message, false));
                        }
                    }
                }));
            }
        }

        /// <summary>
        /// async void as an event handler. It detaches first, so a later message view does not call
        /// it again.
        /// </summary>
        private async void RegisterMessageFragmentViewModel_Accepted(object sender, bool e)
        {
            AcceptMessageFragmentViewModel.Accepted -= RegisterMessageFragmentViewModel_Accepted;

            if (e)
            {
                // Log the user in since registration went fine
                IsLoading = true;

                // Attempt to log in the user here
                string result = null;
                try
                {
                    // A non-blank string from Login counts as success. A null or whitespace
                    // result, or an exception, leads to the warning below.
                    result = await DataManager.Login(false, User.Username, User.Password);
                    IsLoading = false;

                    if (!string.IsNullOrWhiteSpace(result))
                    {
                        // Awaited before Reload, so the home page opens only after the access
                        // state update has completed.
                        await AccessManager.UpdateAccessState();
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

                    if (string.IsNullOrWhiteSpace(result))
                    {
                        var title = "Warning";
                        var message = "You have successfully registered, but an error occurred while logging in. Please try to log in again manually.";
                        // The warning is sent with false, so GetBack_Accepted closes this page
                        // once the warning is dismissed.
                        AcceptMessageFragmentViewModel.Accepted += GetBack_Accepted;
                        await _navigationService.Navigate<AcceptMessageFragmentViewModel, (string status, string message, bool isSuccess)>((title, message, false));
                    }
                }
            }
        }

        private async void GetBack_Accepted(object sender, bool e)
        {
            AcceptMessageFragmentViewModel.Accepted -= GetBack_Accepted;

            if (!e)
            {
                await _navigationService.Close(this);
            }
        }

        #endregion

        #endregion

        #region Methods

        #region ViewModel Navigation

        public async override Task Initialize()
        {
            try
            {
                await base.Initialize();
                _trackerService.TrackEvent(ConstantHelper.TrackerEvents.FG_INITIATE_SIGNUP);
                _initializedWithoutErrors = true;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// Builds a fresh ValidationHelper on each call, so only the current field values are
        /// checked. Username gets ConstantHelper.MinUsernameLength, password and email use their
        /// own validators, and the name fields pass -1. Errors is replaced with a new dictionary
        /// each time, which clears messages from an earlier attempt.
        /// </summary>
        private bool Validate()
        {
            var validation = new ValidationHelper();

            validation.AddRule(() => User.Username, () => Validator.Validate(User.Username, nameof(User.Username), ConstantHelper.MinUsernameLength));
            validation.AddRule(() => User.Password, () => Validator.ValidatePassword(User.Password));
            validation.AddRule(() => User.DisplayName, () => Validator.Validate(User.DisplayName, nameof(User.DisplayName), -1));
            validation.AddRule(() => User.Email, () => Validator.ValidateEmail(User.Email));
            validation.AddRule(() => User.FirstName, () => Validator.Validate(User.FirstName, nameof(User.FirstName), -1));
            validation.AddRule(() => User.LastName, () => Validator.Validate(User.LastName, nameof(User.LastName), -1));

            var result = validation.ValidateAll();

            Errors = result.AsObservableDictionary();

            return result.IsValid;
        }

        #endregion

        #endregion

    }
}
