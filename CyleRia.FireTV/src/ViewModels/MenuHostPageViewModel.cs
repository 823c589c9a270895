/*
 * Builds the side menu and chooses its extra entries from AccessMode.AccessState. It then
 * subscribes NavigateToMenu to NavigationExtension.NavigatedFromMenu, so menu taps and that event
 * take the same path. The static _selectedMenuItem records the page type on screen across
 * instances. NavigateToMenu uses it to skip navigating to the page already shown and to move the
 * IsItemSelected highlight. Initialize must finish before navigation works, because MenuItems
 * stays null until then.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using MvvmValidation;
using CyleRia.Core.Helpers;
using CyleRia.Core.Models.Enums;
using CyleRia.Core.Models.Views;
using CyleRia.FireTV.Helpers;
using CyleRia.FireTV.ViewModels.Common;
using CyleRia.FireTV.ViewModels.AllClasses;

namespace CyleRia.FireTV.ViewModels
{
    public class MenuHostPageViewModel : ViewModelBase
    {
        private MvxObservableCollection<MenuItemModel> _menuItems;

        /// <summary>
        /// Saved menu position
        /// </summary>
        public static Type _selectedMenuItem;
        public MenuHostPageViewModel(IMvxNavigationService navigationService) : base(navigationService)
        {
        }

        public MvxObservableCollection<MenuItemModel> MenuItems
        {
            get => _menuItems;
            set => SetProperty(ref _menuItems, value);
        }

        public override async Task Initialize()
        {
            try
            {
                IsLoading = true;
                
                await base.Initialize();
                // Assigned to the field, which bypasses SetProperty, so the change is raised by
                // hand after all inserts.
                _menuItems = new MvxObservableCollection<MenuItemModel>
                {
                    new MenuItemModel
                    {
                        Title = "HOME",
                        IsItemSelected = true,
                        ViewModelType = typeof(HomePageViewModel),
                        NavigateCommand = new MvxAsyncCommand(async () =>
                        {
                            await NavigateToMenu(typeof(HomePageViewModel));
                        }, null, false)
                    },
                    new MenuItemModel
                    {
                        Title = "ALL CLASSES",
                        ViewModelType = typeof(AllClassesFragmentViewModel),
                        NavigateCommand = new MvxAsyncCommand(async () =>
                        {
                            await NavigateToMenu(typeof(AllClassesFragmentViewModel));
                        }, null, false)
                    },
                    new MenuItemModel
                    {
                        Title = "ALL PROGRAMS",
                        ViewModelType = typeof(ProgramsFragmentViewModel),
                        NavigateCommand = new MvxAsyncCommand(async () =>
                        {
                            await NavigateToMenu(typeof(ProgramsFragmentViewModel));
                        }, null, false)
                    },
                    new MenuItemModel
                    {
                        Title = "ABOUT",
                        ViewModelType = typeof(AboutFragmentViewModel),
                        NavigateCommand = new MvxAsyncCommand(async () =>
                        {
                            await NavigateToMenu(typeof(AboutFragmentViewModel));
                        }, null, false)
                    }
                };

                // Every insert goes at Count-1, which keeps ABOUT last. With the four base items,
                // Count-1 is 3, so MY FAVORITES or ACTIVATE NOW lands before ABOUT.
                if (AccessMode.AccessState != AccessStateEnum.DeviceRegisteredTrialExpired &&
                    AccessMode.AccessState != AccessStateEnum.DeviceRegisteredTrial &&
                    AccessMode.AccessState != AccessStateEnum.Unknown)
                {
                    _menuItems.Insert(_menuItems.Count-1, new MenuItemModel
                    {
                        Title = "MY FAVORITES",
                        ViewModelType = typeof(FavoritesFragmentViewModel),
                        NavigateCommand = new MvxAsyncCommand(async () =>
                        {
                            await NavigateToMenu(typeof(FavoritesFragmentViewModel));
                        }, null, false)
                    });
                }
                else
                {
                    _menuItems.Insert(_menuItems.Count-1, new MenuItemModel
                    {
                        Title = "ACTIVATE NOW",
                        ViewModelType = typeof(ActivatePageViewModel),
                        NavigateCommand = new MvxAsyncCommand(async () =>
                        {
                            await NavigateToMenu(typeof(ActivatePageViewModel));
                        }, null, false)
                    });
                }

                // A user-registered trial gets MY FAVORITES from the branch above plus JOIN NOW at
                // index 4, giving HOME, ALL CLASSES, ALL PROGRAMS, MY FAVORITES, JOIN NOW, ABOUT.
                if (AccessMode.AccessState == AccessStateEnum.UserRegisteredTrial ||
                    AccessMode.AccessState == AccessStateEnum.UserRegisteredTrialExpired)
                {
                    _menuItems.Insert(_menuItems.Count-1, new MenuItemModel
                    {
                        Title = "JOIN NOW",
                        ViewModelType = typeof(JoinFragmentViewModel),
                        NavigateCommand = new MvxAsyncCommand(async () =>
                        {
                            await NavigateToMenu(typeof(JoinFragmentViewModel));
                        }, null, false)
                    });
                }

                await RaisePropertyChanged(() => MenuItems);
                // Matches the HOME item created with IsItemSelected set, so the first tap on HOME
                // does nothing.
                _selectedMenuItem = typeof(HomePageViewModel);
                InitNavigation();
                // Stays false if any step above throws; the finally block still clears IsLoading.
                _initializedWithoutErrors = true;
            }
            catch (Exception e)
            {
                e.Error();
            }
            finally
            {
                IsLoading = false;
            }
        }
        
        private Task<bool> NavigateToMenu(Type viewModelType)
        {
            // Returns false without navigating when the target is already shown or the menu has
            // not been built.
            if (_selectedMenuItem == viewModelType || MenuItems == null)
                return Task.FromResult(false);

            // Clears every highlight before the lookup, so exactly one item ends up selected when
            // a match exists.
            foreach (var item in MenuItems)
            {
                item.IsItemSelected = false;
            }

            var selectedMenu = _menuItems.FirstOrDefault(item => item.ViewModelType == viewModelType);
            // A type with no menu entry, such as JOIN NOW for a non-trial user, returns false
            // without navigating.
            if (selectedMenu == null)
                return Task.FromResult(false);
            
            selectedMenu.IsItemSelected = true;
            // Updated before navigation starts, so a repeat request for the same page during
            // navigation is skipped.
            _selectedMenuItem = viewModelType;

            return _navigationService.Navigate(selectedMenu.ViewModelType);
        }

        private void InitNavigation()
        {
            NavigationExtension.ClearNavigation();
            // Raising NavigatedFromMenu now runs the same selection and navigation steps as
            // tapping a menu item.
            NavigationExtension.NavigatedFromMenu += NavigateToMenu;
        }
    }
}
