/*
 * Backs the favorites list screen by reusing the shared classes fragment base and adding a
 * reload-on-return step and class navigation. Initialize runs base initialization, then sets
 * _notFirstRun. ViewAppearing reloads data only after that flag is set and only when the
 * removed-favorites tracker reports a change. Choosing an item opens class details, and a flag
 * blocks repeated taps while that navigation is pending.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Unity;
using CyleRia.Core.BusinessLogic.Services;
using CyleRia.Core.Helpers;
using CyleRia.Core.Models.Views;
using CyleRia.FireTV.Contracts;
using CyleRia.FireTV.Helpers;
using CyleRia.FireTV.ViewModels.Common;

namespace CyleRia.FireTV.ViewModels
{
    public class FavoritesFragmentViewModel : BaseClassesFragmentViewModel
    {
        /// <summary>
        /// Stays false until base initialization has returned, so ViewAppearing does nothing before
        /// Initialize has run.
        /// </summary>
        private bool _notFirstRun;
        private readonly IRemovedFavoritesTrackerService _favoritesTracker;

        public FavoritesFragmentViewModel(IMvxNavigationService navigationService) : base(navigationService)
        {
            // Resolved from the static container rather than passed to the constructor; its
            // IsChanged flag decides whether ViewAppearing reloads.
            _favoritesTracker = IOContainer.Container.Resolve<IRemovedFavoritesTrackerService>();
        }

        public override async Task Initialize()
        {
            try
            {
                IsLoading = true;

                await base.Initialize();

                // This line is skipped if base initialization throws, and in that case later
                // appearances never reload.
                _notFirstRun = true; //enables view appearing stuff

                // _hadErrorsInInit is set by the base class, so this view model counts as
                // initialized only when the base reported no errors.
                if (!_hadErrorsInInit)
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
                // The 300 ms delay keeps the loading indicator on a little longer, and it runs
                // whether initialization succeeded or failed.
                await Task.Delay(300);
                IsLoading = false;
            }
        }

        /// <summary>
        /// This is async void, so callers cannot await the reload, and LoadData failures are caught
        /// and logged here.
        /// </summary>
        public override async void ViewAppearing()
        {
            base.ViewAppearing();

            if (_notFirstRun)
            {
                if (_favoritesTracker.IsChanged)
                {
                    try
                    {
                        IsLoading = true;

                        await LoadData();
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

        /// <summary>
        /// While one navigation is awaited, further selections return at once.
        /// </summary>
        protected override async Task ItemSelected(ClassModel value)
        {
            if (_isSelectingClassesItem)
            {
                return;
            }

            _isSelectingClassesItem = true;

            if (value != null)
            {
                // The NavigatedFromFavorites entry lets the details page know it was opened from
                // favorites.
                var navParams = new System.Collections.Generic.Dictionary<string, object> { { ConstantHelper.ClassParameter, value }, { FireTVConstants.NavigatedFromFavorites, true } };
                await _navigationService.Navigate<ClassDetailsPageViewModel, System.Collections.Generic.Dictionary<string, object>>(navParams);
            }

            _isSelectingClassesItem = false;
        }
    }
}
