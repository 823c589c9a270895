/*
 * Shows one class and lets the user play it, play its preview, or mark it as a favorite. Prepare
 * reads the navigation dictionary first and stores the class plus two context values. Initialize
 * then replaces that class with full details from DataManager, keeping the incoming thumbnail URL.
 * Play and preview both open VideoPageViewModel, passing either the class or only a preview URL.
 * Favorite changes are posted to the server. When the screen was opened from favorites, they are
 * also recorded in IRemovedFavoritesTrackerService.
 */
using System;
using System.Collections.Generic;
using CyleRia.FireTV.ViewModels.Common;
using MvvmCross.Navigation;
using CyleRia.Core.Models.Views;
using System.Threading.Tasks;
using MvvmCross.Commands;
using CyleRia.Core.Helpers;
using CyleRia.Core.Models;
using CyleRia.FireTV.Helpers;
using Unity;
using CyleRia.FireTV.Contracts;
using CyleRia.Core.BusinessLogic.Services;

namespace CyleRia.FireTV.ViewModels
{
    public class ClassDetailsPageViewModel : ViewModelBase<Dictionary<string, object>>
    {
        private bool _navigatedFromFavorites;
        private string _programName;

        public ClassDetailsPageViewModel(IMvxNavigationService navigationService) : base(navigationService) { }

        private ClassModel _class;
        public ClassModel Class
        {
            get { return _class; }
            set { SetProperty(ref _class, value); }
        }

        /// <summary>
        /// IsNotFavorite and IsNotAudio are computed from Class, and the Class setter does not
        /// raise them. Code that changes Class or its flags therefore raises them by hand. Both are
        /// false while Class is null.
        /// </summary>
        public bool IsNotFavorite
        {
            get { return Class != null && !Class.IsFavorite; }
        }

        public bool IsNotAudio
        {
            get { return Class != null && !Class.IsAudio; }
        }

        /// <summary>
        /// The parameter dictionary must not be null, since ContainsKey is called on it. The class
        /// entry may hold a full ClassModel or only a BaseContentModel. In the second case a new
        /// ClassModel carrying just Id and Name is made, which is enough for Initialize to fetch
        /// the rest. If the entry is neither type, Class stays null and Initialize skips loading.
        /// </summary>
        public override void Prepare(Dictionary<string, object> parameter)
        {
            if (parameter.ContainsKey(ConstantHelper.ClassParameter))
            {
                Class = parameter[ConstantHelper.ClassParameter] as ClassModel;
                if(Class==null)
                {
                    var baseContent = parameter[ConstantHelper.ClassParameter] as BaseContentModel;
                    if(baseContent!=null)
                    {
                        Class = new ClassModel()
                        {
                            Id = baseContent.Id,
                            Name = baseContent.Name
                        };
                    }
                }
            }

            if (parameter.ContainsKey(FireTVConstants.NavigatedFromFavorites))
            {
                // Unboxing with (bool) throws an InvalidCastException if the stored value is not a
                // bool.
                _navigatedFromFavorites = (bool)parameter[FireTVConstants.NavigatedFromFavorites];
            }

            if(parameter.ContainsKey(ConstantHelper.NavigatedFromProgram))
            {
                // A non-empty program name later makes PlayClass send the program play event
                // instead of the class play event.
                _programName = parameter[ConstantHelper.NavigatedFromProgram] as string;
            }
        }

        public async override Task Initialize()
        {
            try
            {
                var hadErrors = false;
                IsLoading = true;
                await base.Initialize();

                if (Class != null)
                {
                    // The thumbnail URL and id are captured before the fetch because
                    // GetClassDetailsFromApi replaces the whole model. The thumbnail is copied
                    // back onto the fetched model. The id is used to build a placeholder when the
                    // fetch returns null.
                    var thumbUrl = Class.ImageUrlThumb;
                    var id = Class.Id;
                    await GetClassDetailsFromApi();
                    if (Class != null)
                    {
                        Class.ImageUrlThumb = thumbUrl;
                    }
                    else
                    {
                        // Writing the field directly skips SetProperty, so no change notification
                        // fires here. The three RaisePropertyChanged calls below announce the new
                        // Class and its derived flags together. A null fetch sets hadErrors, which
                        // leaves _initializedWithoutErrors false.
                        _class = new ClassModel();
                        Class.Id = id;
                        Class.ImageUrlThumb = thumbUrl;
                        hadErrors = true;
                    }
                    await RaisePropertyChanged("Class");
                    await RaisePropertyChanged("IsNotFavorite");
                    await RaisePropertyChanged("IsNotAudio");
                }

                // If Class was null from the start, nothing is fetched and the screen still counts
                // as initialized without errors.
                if (!hadErrors) { _initializedWithoutErrors = true; }
            }
            catch (Exception exception)
            {
                LogHelper.Error(exception);
            }
            finally
            {
                IsLoading = false;
            }


        }

        private IMvxAsyncCommand _playCommand;
        public IMvxAsyncCommand PlayCommand
        {
            get
            {
                _playCommand = _playCommand ?? new MvxAsyncCommand(PlayClass);
                return _playCommand;
            }
        }
        /// <summary>
        /// The checks run in order. With no class, nothing happens. A disabled class shows the
        /// access alert. A class with neither a stream nor a download URL does nothing. Only after
        /// all three is a tracking event sent and the video page opened with the class.
        /// </summary>
        private async Task PlayClass()
        {
            if (Class == null)
            {
                return;
            }
            if (!Class.IsEnabled)
            {
                await AccessAlert();
                return;
            }
            if (Class.StreamUrl == null && Class.DownloadUrl == null) { return; }

            // With no program name, the class play event carries the class name; otherwise the
            // program play event carries the program name.
            if (string.IsNullOrEmpty(_programName))
            {
                var @event = new Dictionary<string, string>
                    {
                        { ConstantHelper.TrackerEvents.Parameters.CLASSES_NAME, Class.Name }
                    };
                _trackerService.TrackEvent(ConstantHelper.TrackerEvents.AF_CLASSES_PLAYVIDEO, @event);
            }
            else
            {
                var @event = new Dictionary<string, string>
                    {
                        { ConstantHelper.TrackerEvents.Parameters.PROGRAM_NAME, _programName }
                    };
                _trackerService.TrackEvent(ConstantHelper.TrackerEvents.AF_PROGRAM_PLAYVIDEO, @event);
            }

            var parameter = new Dictionary<string, object>
            {
                { ConstantHelper.ClassParameter, Class },
            };
            await _navigationService.Navigate<VideoPageViewModel, Dictionary<string, object>>(parameter);
        }
        /// <summary>
        /// Assigns the field rather than the property, so the caller raises change notifications
        /// itself, as Initialize does.
        /// </summary>
        private async Task GetClassDetailsFromApi()
        {
            if (Class != null)
            {
                _class = await DataManager.GetClassDetails(Class.Id);
            }
        }

        private IMvxAsyncCommand<bool> _markAsFavorite;
        public IMvxAsyncCommand<bool> MarkAsFavoriteCommand
        {
            get
            {
                _markAsFavorite = _markAsFavorite ?? new MvxAsyncCommand<bool>(async (isFavorite) =>
                {
                    // Without activation, the command shows an error message and posts nothing.
                    if (!IsActivated)
                    {
                        var title = "ERROR";
                        var message = "You must activate this channel to use favorites. Select Activate Now from the menu";
                        await _navigationService.Navigate<AcceptMessageFragmentViewModel, (string, string, bool)>((title, message, false));
                        return;
                    }
                    if (Class != null)
                    {
                        try
                        {
                            IsLoading = true;
                            // The request uses Class.ParentId, not Class.Id. The local flag and
                            // IsNotFavorite change only when the server returns true. A false
                            // result or an exception leaves the model unchanged, and the finally
                            // block resets IsLoading in every case.
                            var result = await DataManager.PostIsFavorite(Class.ParentId, isFavorite);
                            if (result)
                            {
                                Class.IsFavorite = isFavorite;
                                await RaisePropertyChanged("IsNotFavorite");
                                if (_navigatedFromFavorites)
                                {
                                    var removedFavoritesService = IOContainer.Container.Resolve<IRemovedFavoritesTrackerService>();
                                    if (isFavorite)
                                    {
                                        removedFavoritesService.AddToFavorites(Class);
                                    }
                                    else
                                    {
                                        removedFavoritesService.RemoveFromFavorites(Class);
                                    }
                                }
                            }
                        }
                        catch (Exception exception)
                        {
                            LogHelper.Error(exception);
                        }
                        finally { IsLoading = false; }
                    }
                });
                return _markAsFavorite;
            }
        }

        private IMvxAsyncCommand _previewCommand;
        public IMvxAsyncCommand PreviewCommand
        {
            get
            {
                _previewCommand = _previewCommand ?? new MvxAsyncCommand(async () =>
                {
                    if (Class == null || string.IsNullOrEmpty(Class?.PreviewStreamURL)) { return; }

                    // Only a non-empty preview URL is passed, under MediaUrlParameter, so
                    // VideoPageViewModel plays that URL rather than reading a class.
                    var parameter = new Dictionary<string, object>
                    {
                        { ConstantHelper.MediaUrlParameter, Class.PreviewStreamURL }
                    };
                    await _navigationService.Navigate<VideoPageViewModel, Dictionary<string, object>>(parameter);
                });
                return _previewCommand;
            }
        }

        /// <summary>
        /// Picks the message from AccessManager.AccessState. Each of the two trial-expired states
        /// gets its own guidance, and any other state falls back to a generic loading error.
        /// </summary>
        private async Task AccessAlert()
        {
            var title = "ERROR";
            string message = null;
            if (AccessManager.AccessState == Core.Models.Enums.AccessStateEnum.DeviceRegisteredTrialExpired)
            {
                message = "No access. Your trial has expired, you can register as a user and login to extend your trial by 15 days. Select Activate Now from the menu.";
            }
            else if (AccessManager.AccessState == Core.Models.Enums.AccessStateEnum.UserRegisteredTrialExpired)
            {
                message = "No Access. Your trial has expired you have to purchase a subscription for full access. Select Join Now from the menu.";
            }
            else
            {
                message = "An error has occurred while loading the class. Please try again later.";
            }

            await _navigationService.Navigate<AcceptMessageFragmentViewModel, (string, string, bool)>((title, message, false));
        }

    }
}
