/*
 * Drives the program details page. Prepare stores the incoming program. Initialize loads the
 * user's info when the channel is activated, builds three tabs and replaces the program with
 * detailed data from the server. The tab command switches the selection, fills Advantages for the
 * two list tabs and refreshes the IsDescription and IsAdvantages flags. Other commands email the
 * program guide to the user, open the class list or open the full description, and each checks its
 * preconditions first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using MvvmHelpers;
using CyleRia.Core.Helpers;
using CyleRia.Core.Models.Enums;
using CyleRia.Core.Models.Views;
using CyleRia.FireTV.Contracts;
using CyleRia.FireTV.ViewModels.Common;

namespace CyleRia.FireTV.ViewModels
{
    public class ProgramDetailsPageViewModel : ViewModelBase<ProgramModel>
    {
        #region Fields

        /// <summary>
        /// These titles also serve as keys: IsDescription, IsAdvantages and NavigateToTabCommand
        /// match tabs by these exact strings.
        /// </summary>
        private const string _description = "Description";
        private const string _whoIsThisFor = "Who is this for";
        private const string _experienceAndLearning = "Experience & learning";
        /// <summary>
        /// Loaded only when the channel is activated, and EmailGuideCommand needs it for the email
        /// address.
        /// </summary>
        private UserModel _user;
        private ProgramModel _program;
        private ObservableCollection<TabItem> _tabItems;
        private List<string> _advantages;
        private IMvxAsyncCommand _emailGuideCommand;
        private IMvxAsyncCommand _goToClassesCommand;
        private IMvxAsyncCommand _readMoreCommand;
        private IMvxCommand<TabItem> _navigateToTabCommand;

        #endregion Fields

        public ProgramDetailsPageViewModel(IMvxNavigationService navigationService)
            : base(navigationService)
        {
        }

        #region Properties

        public ProgramModel Program
        {
            get => _program;
            set => SetProperty(ref _program, value);
        }

        public ObservableCollection<TabItem> TabItems
        {
            get => _tabItems;
            set
            {
                // The two flags are computed from the tabs, so they must be raised again whenever
                // the collection is replaced.
                SetProperty(ref _tabItems, value);
                RaisePropertyChanged(nameof(IsDescription));
                RaisePropertyChanged(nameof(IsAdvantages));
            }
        }

        /// <summary>
        /// Requires TabItems to be set and to contain the Description tab, which Initialize
        /// provides.
        /// </summary>
        public bool IsDescription => TabItems.FirstOrDefault(i => i.Title == _description).IsSelected;

        /// <summary>
        /// True when either list tab is selected. For example, with Description selected no list
        /// tab matches, so the result is false.
        /// </summary>
        public bool IsAdvantages => TabItems.Where(i => i.Title == _experienceAndLearning || i.Title == _whoIsThisFor).FirstOrDefault(i => i.IsSelected)?.IsSelected ?? false;

        public List<string> Advantages
        {
            get => _advantages;
            set => SetProperty(ref _advantages, value);
        }

        #endregion Properties

        #region Commands

        public IMvxAsyncCommand EmailGuideCommand => _emailGuideCommand ??= new MvxAsyncCommand(async () =>
        {
            if (AccessMode == null)
            {
                return;
            }

            // Only a subscription or a registered trial, active or expired, may request the guide.
            // Any other state gets a prompt instead.
            if (AccessMode.AccessState != AccessStateEnum.Subscription && AccessMode.AccessState != AccessStateEnum.UserRegisteredTrial && AccessMode.AccessState != AccessStateEnum.UserRegisteredTrialExpired)
            {
                string title = "Error";
                string message = "You must activate this channel first. Select Activate Now from the menu";
                await _navigationService.Navigate<AcceptMessageFragmentViewModel, (string, string, bool)>((title, message, false));
                return;
            }

            // Stays false on any exception, so the finally block shows the error message. When it
            // is true, the success message has already been shown.
            bool result = false;

            try
            {
                IsLoading = true;

                if (_user == null)
                {
                    // Throwing here leads to the catch block and then to the error message in
                    // finally.
                    throw new Exception("Error occured during loading user's personal information");
                }

                result = await DataManager.SendGuideToEmail(Program.Id, _user.Email);

                if (result)
                {
                    string title = "SUCCESS";
                    string message = "Guide was successfully sent to your email address!";
                    await _navigationService.Navigate<AcceptMessageFragmentViewModel, (string, string, bool)>((title, message, false));
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
            finally
            {
                IsLoading = false;
                // This also covers SendGuideToEmail returning false without throwing.
                if (!result)
                {
                    string title = "ERROR";
                    string message = "An error occured during sending guide to email address. Please try again!";
                    await _navigationService.Navigate<AcceptMessageFragmentViewModel, (string, string, bool)>((title, message, false));
                }
            }
        });

        public IMvxAsyncCommand GoToClassesCommand => _goToClassesCommand ??= new MvxAsyncCommand(async () =>
        {
            // Navigating only makes sense when there are classes to list, so a null or empty class
            // list makes this a no-op.
            if (Program == null || Program.YogaClasses == null || Program.YogaClasses.Count == 0)
            {
                return;
            }

            await _navigationService.Navigate<ProgramClassesPageViewModel, ProgramModel>(Program);
        });

        public IMvxAsyncCommand ReadMoreCommand => _readMoreCommand ??= new MvxAsyncCommand(async () =>
        {
            if (Program == null)
            {
                return;
            }

            await _navigationService.Navigate<ProgramDescriptionFragmentViewModel, (string name, string description)>((Program.Name, Program.Description));
        });

        #endregion Commands

        #region Base

        public override void Prepare(ProgramModel parameter)
        {
            // Sets the field directly, so no property-change notification is raised here.
            _program = parameter;
        }

        public async override Task Initialize()
        {
            try
            {
                // Records failures that do not throw, such as missing user info or missing program
                // details.
                var hadErrors = false;

                IsLoading = true;

                await base.Initialize().ConfigureAwait(true);

                //check subscription was activated or not
                if (IsActivated)
                {
                    //load user's information (email)
                    _user = await DataManager.GetUserInfo().ConfigureAwait(true);
                    // A missing user is marked as an error, but initialization continues to build
                    // the tabs and load the program.
                    if (_user == null)
                    {
                        hadErrors = true;
                    }
                }

                //set collection if toggle items to select and switch/
                ObservableCollection<TabItem> tabItems = new ObservableCollection<TabItem>
                {
                    new TabItem() { Title = _description, IsSelected = true },
                    new TabItem() { Title = _whoIsThisFor },
                    new TabItem() { Title = _experienceAndLearning }
                };

                // The Description tab starts selected, so IsDescription is true at first and
                // IsAdvantages is false.
                TabItems = tabItems;

                //if program object was sent from previous page, we have to get detailed information from server
                if (Program != null)
                {
                    //initialize Program for detailed information loading from server
                    Program.YogaClasses = new ObservableRangeCollection<ClassModel>();

                    //load detailed information about program
                    ProgramModel program = await DataManager.GetProgramDetails(Program.Id).ConfigureAwait(true);
                    // If loading the details fails, the prepared Program keeps its class list,
                    // which is now empty, so GoToClassesCommand does nothing.
                    if (program != null)
                    {
                        Program = program;
                    }
                    else
                    {
                        hadErrors = true;
                    }
                }

                // _initializedWithoutErrors is set only when there was no recorded failure and
                // nothing threw.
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
                IsLoading = false;
            }
        }

        #endregion Base

        #region Commands

        /// <summary>
        /// Makes the selection exclusive by clearing every tab first. The item passed in must be
        /// non-null.
        /// </summary>
        public IMvxCommand<TabItem> NavigateToTabCommand => _navigateToTabCommand ??= new MvxCommand<TabItem>(item =>
        {
            foreach (var tabItem in TabItems)
            {
                tabItem.IsSelected = false;
            }

            item.IsSelected = true;

            // Selecting Description leaves Advantages unchanged, and visibility depends only on
            // the two flags. Advantages becomes null when Program is null.
            if (item.Title == _whoIsThisFor)
            {
                Advantages = Program?.WhoIsThisFor;
            }
            else if (item.Title == _experienceAndLearning)
            {
                Advantages = Program?.WhatYouWillExperience;
            }

            // The computed flags do not update by themselves, so these notifications make the view
            // read them again after the selection changes.
            RaisePropertyChanged(nameof(IsDescription));
            RaisePropertyChanged(nameof(IsAdvantages));
        });

        #endregion Commands
    }
}
