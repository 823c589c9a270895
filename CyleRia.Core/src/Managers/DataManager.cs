/*
 * Wraps the app's backend REST calls and its local filter, sort and purchase storage behind one
 * manager that view code calls for classes, programs, favorites, accounts, support tickets and
 * subscription restore. Almost every backend call goes through _apiService.Request with a lambda
 * over the Refit client built in the constructor, and most of them also pass RefreshToken. Login
 * state is shared through the static Settings (token, expiry, username, saved password, pending
 * purchase) and the in-memory Password. RefreshToken chooses a device-account login or a user
 * login depending on whether Password is set. Filter data flows from the API through FilterMapper
 * into the repositories, and readers later rebuild a FilterModel from those repositories.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using Refit;
using System.Text;
using System.Net.Http;
using CyleRia.Core.Helpers;
using Xamarin.Essentials;
using CyleRia.Core.BusinessLogic.Services;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using CyleRia.Core.Contracts.Services;
using CyleRia.Core.Contracts.Managers;
using System.Threading;
using CyleRia.Core.Models.Views;
using CyleRia.Core.Models.Enums;
using CyleRia.Core.Models.Api;
using Acr.UserDialogs;
using CyleRia.Core.Helpers.Mappers;
using CyleRia.Core.Models.Database;
using CyleRia.Core.Contracts.Repositories;
using CyleRia.Core.Models.Api.Zendesk;
using Unity;

namespace CyleRia.Core.Managers
{
    public class DataManager : IDataManager
    {
        readonly IApiService _apiService;
        readonly DownloadManager _downloadManager;
        readonly IPurchaseRepository _purchaseRepository;
        readonly ITrackerService _trackerService;
        private readonly IRefitService _refitService;
        /// <summary>
        /// Created on the first SendSupportMessage call and reused afterwards, so the help-desk
        /// client and its authorization header are built once per manager instance.
        /// </summary>
        private IZendeskApiService _deskApiService;
        private readonly IFilterRepository _filterRepository;
        private readonly IDownloadsFilterRepository _downloadsFilterRepository;

        /// <summary>
        /// Kept only in memory. RefreshToken treats a blank value as meaning no user login and
        /// falls back to the device account, and Deactivate clears it.
        /// </summary>
        private string _password;
        public string Password 
        {
            get 
            { 
                return _password;
            }

            // The setter writes through to Settings.Password only when automatic login is already
            // enabled when the assignment happens. Callers must therefore set
            // Settings.LoginAutomatically first, as Login(bool, string, string) does.
            set
            {
                if (Settings.LoginAutomatically)
                {
                    Settings.Password = value;
                }

                _password = value;
            }
        }

        public DataManager(IApiService apiService, IFilterRepository filterRepository, IDownloadsFilterRepository downloadsFilterRepository, DownloadManager downloadManager, IPurchaseRepository purchaseRepository, ITrackerService trackerService)
        {
            _purchaseRepository = purchaseRepository;
            _apiService = apiService;
            _downloadManager = downloadManager;
            _trackerService = trackerService;
            // One Refit client serves all backend calls, using CustomHttpHandler and the base URL
            // and timeout in seconds from ConstantHelper. The serializer drops null and
            // default-valued properties, so for example a false bool or a 0 int is left out of
            // request bodies. The transport exception factory hands the caught exception back
            // unchanged.
            _refitService =  RestService.For<IRefitService>(new HttpClient(new CustomHttpHandler()) { BaseAddress = new Uri(ConstantHelper.BaseApiUrl),  Timeout = TimeSpan.FromSeconds(ConstantHelper.RequestTimeout) },
            new RefitSettings
            {
                ContentSerializer = new NewtonsoftJsonContentSerializer(new Newtonsoft.Json.JsonSerializerSettings
                {
                    NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore,
                    DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Ignore
                }),
                TransportExceptionFactory = (request, exception, token) => exception,
            });
            _filterRepository = filterRepository;
            _downloadsFilterRepository = downloadsFilterRepository;
        }

        /// <summary>
        /// The callback can run twice. UpdateFilterFromApi is async void, so it returns at its
        /// first await. This method then reads the cached filter from the repository and invokes
        /// the callback at once. Later, when the API call finishes, UpdateFilterFromApi invokes the
        /// same callback again with the API-derived filter.
        /// </summary>
        public void GetFilters(Action<FilterModel> callBack, FilterTargetTypeEnum targetType, bool IncludeTeachersImage = false)
        {

            LogHelper.Debug();

            UpdateFilterFromApi(callBack, IncludeTeachersImage);
            FilterModel filter = GetFilters(false, targetType);

            callBack.Invoke(filter);
        }

        /// <summary>
        /// Fetches the filter set on a thread-pool task and can replace the teacher list with
        /// entries that carry images. It then stores the result in both filter repositories and
        /// reports the mapped filter to the callback. Because it is async void, callers cannot
        /// await it or know when it finishes.
        /// </summary>
        private async void UpdateFilterFromApi(Action<FilterModel> callBack, bool IncludeTeachersImage = false)
        {
            LogHelper.Debug("Started");

            FilterModel filter = null;
            FilterSetApiModel filterApi = null;

            await Task.Run(async () => 
            {
                // This request passes RefreshToken, while the teacher-image request below passes
                // no refresh delegate.
                filterApi = await _apiService.Request(() => _refitService.GetFilters(), RefreshToken);
                if(IncludeTeachersImage && filterApi != null)
                {
                    FilterSetApiModel filtersWithImages = await _apiService.Request(() => _refitService.GetFiltersWithTeacherImages());
                    // This is an inner join by ID, so only teachers present in both lists survive,
                    // keeping name and description from the plain list and ImageUrl from the image
                    // list. For example, an image list with IDs 1 and 2 and a plain list with IDs
                    // 2 and 3 yield a single teacher, ID 2.
                    if (filtersWithImages != null)
                        filterApi.Teachers = filtersWithImages.Teachers.Join(filterApi.Teachers, teacherWithImage => teacherWithImage.ID, teacher => teacher.ID, (teacherWithImage, teacher) => new FilterItemApiModel { ID = teacher.ID, FilterItemName = teacher.FilterItemName, Description= teacher.Description, ImageUrl=teacherWithImage.ImageUrl}).ToList();
                }
                // The mapping also runs when the request failed and filterApi is null, and its
                // result is still handed to the callback.
                filter = FilterMapper.FilterSetModelApiToFilterModel(filterApi);

            });
            
            // Repositories are written only when the request succeeded, so a failed fetch leaves
            // the cached filter and sort data as they were.
            if (filterApi != null)
            {
                _filterRepository.InsertOrUpdateFilterOptions(filterApi);
                _filterRepository.InsertOrUpdateSortingOptions(FilterMapper.SortOptionsApiToSortOptionsDb(filterApi.SortOptions));
                _downloadsFilterRepository.InsertOrUpdateFilterOptions(filterApi);
            }

            LogHelper.Debug("Finished");
            callBack.Invoke(filter);
        }

        public void SaveAllClassesFilterState(FilterModel filter)
        {
            LogHelper.Debug();

            _filterRepository.SaveFilterState(filter, FilterTargetTypeEnum.AllClasses);
        }

        /// <summary>
        /// Loads the saved All Classes selection, clears its option selections, resets the length,
        /// media flags and keyword, and saves it back. A null filter from the repository is passed
        /// to the save as it is.
        /// </summary>
        public void ClearClassesFilter()
        {
            LogHelper.Debug();

            FilterModel filter = GetSelectedFilters(FilterTargetTypeEnum.AllClasses);

            if (filter != null)
            {
                if(filter.FilterCategories != null)
                {
                    foreach (var category in filter.FilterCategories)
                    {
                        if (category.FilterOptions != null)
                        {
                            // Only these four category types are cleared; options in any other
                            // category type keep their IsSelected values.
                            if (category.Type == FilterType.Level || category.Type == FilterType.Intensity || category.Type == FilterType.Style || category.Type == FilterType.Teacher)
                            {
                                // Select is used for its side effect. Each option object is
                                // changed in place, and ToList forces the query to run so the
                                // changes actually happen.
                                category.FilterOptions = category.FilterOptions.Select(i => { i.IsSelected = default; return i; }).ToList();
                            }
                        }
                    }
                }

                if(filter.FilterFocuseGroups != null)
                {
                    foreach (var category in filter.FilterFocuseGroups)
                    {
                        category.FilterOptions = category.FilterOptions.Select(i => { i.IsSelected = default; return i; }).ToList();
                    }

                    // Assigns a new list holding the same category objects, so the property ends
                    // up with a different list reference than before.
                    filter.FilterFocuseGroups = new List<FilterCategoryModel>(filter.FilterFocuseGroups);
                }

                filter.MinLength = -1;
                filter.MaxLength = -1;
                filter.IncludeAudio = true;
                filter.IncludeVideo = true;
                filter.IncludeAudioWithSlides = true;

                filter.KeywordSearch = string.Empty;
            }

            SaveAllClassesFilterState(filter);
        }

        public void SaveFavoritesFilterState(FilterModel filter)
        {
            LogHelper.Debug();

            _filterRepository.SaveFilterState(filter, FilterTargetTypeEnum.Favorites);
        }

        /// <summary>
        /// Returns the mapped page of classes with the page number, page size, total pages and
        /// total classes, and any missing paging field becomes -1. For example, a response with
        /// Classes, PageNum 2 and TotalPages null gives (items, 2, NumPerPage, -1, TotalClasses). A
        /// null filter or a response without Classes yields an empty list and four -1 values.
        /// </summary>
        public async Task<(List<ClassModel>, int, int, int, int)> GetClasses(FilterModel filter, string sortType, bool favoritesOnly = false, int page = 0, int countPerPage = 20)
        {
            LogHelper.Debug("Started");

            List<ClassModel> items = new List<ClassModel>();

            if (filter != null)
            {
                var apiFilter = FilterMapper.FilterModelToClassFiltersApiModel(filter, favoritesOnly);
                apiFilter.SortType = sortType;

                var response = await _apiService.Request(() => _refitService.GetClasses(apiFilter, page, countPerPage), RefreshToken);

                if(response?.Classes != null)
                {
                    items = Mapper.ClassesApiToClasses(response.Classes);

                    LogHelper.Debug("Finished");
                    return (items, response.PageNum ?? -1, response.NumPerPage ?? -1, response.TotalPages ?? -1, response.TotalClasses ?? -1);
                }
            }

            return (items, -1, -1, -1, -1);
        }

        public FilterModel GetSelectedFilters(FilterTargetTypeEnum targetType)
        {
            return GetFilters(true, targetType);
        }

        /// <summary>
        /// Builds the filter from the repository in two passes for the given target: saved
        /// parameters first, then the option list (all options, or only the selected ones). If the
        /// option list is null the whole result is null, and the parameters already mapped are
        /// discarded.
        /// </summary>
        private FilterModel GetFilters(bool selectedOnly, FilterTargetTypeEnum targetType)
        {
            LogHelper.Debug(targetType.ToString());

            FilterModel filter =  new FilterModel();

            filter = FilterMapper.FilterParametersDbModelToFilterModel(_filterRepository.GetFilterParameters(targetType), filter);

            List<FilterOptionItemDbModel> filterOptions = _filterRepository.GetFilterOptions(targetType, selectedOnly);

            filter = filterOptions != null ? FilterMapper.FilterOptionsItemDbModelToFilterModel(filterOptions, filter) : null;

            return filter;
        }

        /// <summary>
        /// Serves sort options from the repository and calls the API only when the stored list is
        /// empty. The API result, with its filter options, is stored before being converted for the
        /// target type.
        /// </summary>
        public async Task<List<SortOptionModel>> GetSortingOptions(FilterTargetTypeEnum targetType)
        {
            LogHelper.Debug();

            var sortOptions = _filterRepository.GetSortingOptions();

            // A null list does not enter this branch, because the lifted comparison null == 0 is
            // false; only an empty list triggers the API fetch.
            if (sortOptions?.Count == 0)
            {
                FilterSetApiModel filterApi = await _apiService.Request(() => _refitService.GetFilters(), RefreshToken);

                if (filterApi != null)
                {
                    sortOptions = filterApi.SortOptions?.SortOptionsApiToSortOptionsDb();
                    _filterRepository.InsertOrUpdateFilterOptions(filterApi);
                    _filterRepository.InsertOrUpdateSortingOptions(sortOptions);
                }
                else
                {
                    // If the fetch fails, the caller gets an empty list rather than null.
                    return new List<SortOptionModel>();
                }
            }

            return sortOptions.SortOptionsDbToSortOptions(targetType);
        }

        /// <summary>
        /// The sort selection is stored per target, so All Classes and Favorites keep separate
        /// choices.
        /// </summary>
        public void SaveAllClassesSelectedSortOption(SortOptionModel sortOption)
        {
            LogHelper.Debug();

            _filterRepository.UpdateSortingOptionState(sortOption, FilterTargetTypeEnum.AllClasses);
        }

        public void SaveFavoritesSelectedSortOption(SortOptionModel sortOption)
        {
            LogHelper.Debug();

            _filterRepository.UpdateSortingOptionState(sortOption, FilterTargetTypeEnum.Favorites);
        }

        public async Task<ClassModel> GetClassDetails(int id)
        {
            LogHelper.Debug(id.ToString());

            var classApi = await _apiService.Request(()=> _refitService.GetClassDetails(id), RefreshToken);

            // A failed or empty request returns null instead of a ClassModel.
            return classApi?.ClassApiModelToClassModel();


        }

        public async Task<bool> LogMedia(int classId,string mediatype)
        {
            return await _apiService.Request(() => _refitService.MediaLog(classId, mediatype), RefreshToken);

        }
        public async Task<bool> SaveNotes(int parentId, string notes)
        {
            LogHelper.Debug($"parent id: {parentId} notes: {notes}");
            // The anonymous object's members become the request body's field names, parentId and
            // notes.
            return await _apiService.Request(() => _refitService.PostNotes(new { parentId, notes }), RefreshToken);
        }

        public async Task<bool> PostReview(ReviewModel review, int parentId)
        {
            LogHelper.Debug(parentId.ToString());

            // The review is converted together with its parent id; PostComment below builds a
            // different comment model from the same ReviewModel type.
            return await _apiService.Request(() => _refitService.PostReview(review.ReviewModelToReviewApiModel(parentId)), RefreshToken);
        }

        public async Task<bool> PostComment(ReviewModel review, int parentId)
        {
            LogHelper.Debug(parentId.ToString());

            return await _apiService.Request(() => _refitService.PostComment(review.ReviewModelToReviewCommentApiModel(parentId)), RefreshToken);
        }

        public async Task<List<ProgramCategoryModel>> GetProgramCategories()
        {
            LogHelper.Debug();

            var programCategories = await _apiService.Request(() => _refitService.GetProgramCategories(), RefreshToken);

            return programCategories?.ListProgramCategoryApiModelToListProgramCategoryModels();
        }

        /// <summary>
        /// With a category id, only that category's programs are requested, otherwise all programs
        /// are. A failed request returns null.
        /// </summary>
        public async Task<List<ProgramModel>> GetPrograms(int? idCategory = null)
        {
            LogHelper.Debug(idCategory.ToString());

            ProgramCollectionApiModel programApi;
            if(idCategory.HasValue)
            {
                programApi = await _apiService.Request(() => _refitService.GetProgramsByCategory(idCategory.Value), RefreshToken);
            }
            else
            {
                programApi = await _apiService.Request(() => _refitService.GetAllPrograms(), RefreshToken);
            }
            return programApi?.ProgramCollectionApiModelToListProgramModels();
        }

        public async Task<ProgramModel> GetProgramDetails(int id)
        {
            LogHelper.Debug(id.ToString());

            var programApi = await _apiService.Request(()=> _refitService.GetProgramDetails(id), RefreshToken);

            return programApi?.ProgramApiModelToProgramModel();
        }

        public async Task<bool> PostIsFavorite(int id, bool isFavorite)
        {
            LogHelper.Debug($"id: {id}, is favorite: {isFavorite}");
            
            List<FavoriteApiModel> list = new List<FavoriteApiModel>();
            
            // A one-element list is sent to the same batch endpoint that RemoveFromFavorite uses
            // for many classes.
            list.Add(new FavoriteApiModel { ParentId = id, IsFavorite = isFavorite });

            return await _apiService.Request(() => _refitService.PostFavorites(list), RefreshToken);
        }

        public async Task<bool> RemoveFromFavorite(List<ClassModel> classes)
        {
            LogHelper.Debug(classes?.Count.ToString());
            
            // An empty or null selection counts as success, and no request is made.
            if (classes == null || classes.Count == 0) return true;

            // Each class contributes its ParentId, not a class id, with IsFavorite false, and all
            // of them go in one request.
            List<FavoriteApiModel> list = classes.Select(c => new FavoriteApiModel { ParentId = c.ParentId, IsFavorite = false }).ToList();

            return await _apiService.Request(() => _refitService.PostFavorites(list), RefreshToken);
               
        }

        /// <summary>
        /// Requests the page titled "Home Page" and maps its class and program listings. It returns
        /// (null, null) when the request fails or the class listings are missing; the program
        /// listings are not checked before mapping.
        /// </summary>
        public async Task<(List<ClassCategoryModel>, List<ProgramCategoryModel>)> GetHomePageData()
        {
            var homePageDataApi =  await _apiService.Request(() => _refitService.HomePageDetails("Home Page"), RefreshToken);

            if (homePageDataApi == null || homePageDataApi.PageClassListings == null)
            { return (null, null); }

            var classCategories = homePageDataApi.PageClassListings.ClassCategoriesApiModelToClassCategoriesModel();
            var programCategories = homePageDataApi.PageProgramListings.ProgramCategoriesApiModelToProgramCategoriesModel();

            return (classCategories, programCategories);

        }

        public async Task<bool> SubscribeForChallenge(int programId, string email)
        {
            return await _apiService.Request(() => _refitService.SubscribeForCallenge(programId, email), RefreshToken);
        }

        /// <summary>
        /// Registers this device without a refresh delegate. It reports success only when the
        /// response text equals Success exactly, so any other text, including a quoted Success,
        /// gives false.
        /// </summary>
        public async Task<bool> RegisterDevice()
        {
            var deviceType = GetDeviceType();

            // Anonymous members take their names from the expressions, so the body fields are
            // deviceType, DeviceId, DeviceInfo and OsVersion.
            var body = new { deviceType, DeviceInfoHelper.DeviceId, DeviceInfoHelper.DeviceInfo, DeviceInfoHelper.OsVersion };
            var response = await _apiService.Request(() => _refitService.RegisterDevice(body));

            if (response == "Success")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Queries device info with the same device type string and device id that login sends,
        /// without a refresh delegate.
        /// </summary>
        public async Task<DeviceInfoApiModel> GetDeviceInfo()
        {
            string deviceType = GetDeviceType();
            return await _apiService.Request(() => _refitService.GetDeviceInfo(deviceType, DeviceInfoHelper.DeviceId));
        }

        /// <summary>
        /// A missing response or a blank AccessMode yields Unknown with 0 trial days. Otherwise the
        /// mode string is mapped to the enum and the remaining trial days are passed through.
        /// </summary>
        public async Task<(AccessStateEnum, double)> GetAccessMode()
        {
            var accessInfo = await _apiService.Request(() => _refitService.GetAccessMode(), RefreshToken);

            if (accessInfo != null && !string.IsNullOrWhiteSpace(accessInfo.AccessMode))
            {
                return (Mapper.AccessModeStringToEnum(accessInfo.AccessMode), accessInfo.TrialDaysRemaining);
            }
            else
            {
                return (AccessStateEnum.Unknown, 0);
            }
        }

        /// <summary>
        /// Picks the device token sent with registration in this order. When no username is stored,
        /// an existing saved token is reused. Otherwise phones and TVs log in fresh to the device
        /// account with saveToken false, so Settings keep their current token. Any other device
        /// type registers with an empty token.
        /// </summary>
        public async Task<bool> Register(UserModel user)
        {
            string deviceToken = String.Empty;
          
            if(String.IsNullOrWhiteSpace(Settings.Username) && !string.IsNullOrWhiteSpace(Settings.PrivateAccessToken))
            {
                //device connected account registration
                deviceToken = Settings.PrivateAccessToken;
            }
            else if(IOContainer.TypeOfDevice == ConstantHelper.TypeOfDevice.AndroidPhone || IOContainer.TypeOfDevice == ConstantHelper.TypeOfDevice.iPhoneOrIPad)
            {
                deviceToken = await Login(ConstantHelper.DeviceUsername, string.Empty, false);
            }
            else if (IOContainer.TypeOfDevice == ConstantHelper.TypeOfDevice.FireTV || IOContainer.TypeOfDevice == ConstantHelper.TypeOfDevice.AndroidTV)
            {
                deviceToken = await Login(ConstantHelper.TVDeviceUsername, string.Empty, false);
            }

            var result = await _apiService.Request(() => _refitService.Register(user.UserModelToUserApiModel(), deviceToken), RefreshToken);
            return result;
        }

        /// <summary>
        /// Logs in with the shared device account for phones or TVs and saves the token; any other
        /// device type returns null. A non-empty token fires the trial tracking event, including on
        /// device logins made by RefreshToken.
        /// </summary>
        public async Task<string> Login()
        {
            string token = null;
            if (IOContainer.TypeOfDevice == ConstantHelper.TypeOfDevice.AndroidPhone ||
                               IOContainer.TypeOfDevice == ConstantHelper.TypeOfDevice.iPhoneOrIPad)
            {
                token = await Login(ConstantHelper.DeviceUsername, string.Empty, true);
            }
            else if (IOContainer.TypeOfDevice == ConstantHelper.TypeOfDevice.FireTV || IOContainer.TypeOfDevice == ConstantHelper.TypeOfDevice.AndroidTV)
            {
                token = await Login(ConstantHelper.TVDeviceUsername, string.Empty, true);
            }
            if(!string.IsNullOrEmpty(token))
            {
                _trackerService.TrackEvent(ConstantHelper.TrackerEvents.FG_TRAIL_FIVEDAY);
            }

            return token;
        }

        /// <summary>
        /// On a successful user login, this tracks the sign-in and checks the access mode, tracking
        /// a second event for registered trial users. It then stores the auto-login choice, the
        /// username and the password. A failed login returns an empty string instead of null.
        /// </summary>
        public async Task<string> Login(bool loginAutomatically, string username, string password)
        {
            string token = await Login(username, password, saveToken: true);

            if (!string.IsNullOrWhiteSpace(token))
            {
                _trackerService.TrackEvent(ConstantHelper.TrackerEvents.FG_USERNAME_SIGNIN);

                var (access, trialDaysRemaining) = await GetAccessMode();

                if (access == AccessStateEnum.UserRegisteredTrial || access == AccessStateEnum.UserRegisteredTrialExpired)
                {
                    _trackerService.TrackEvent(ConstantHelper.TrackerEvents.FG_TRAIL_FIFTEENDAY);
                }

                // Order matters: LoginAutomatically is set before Password so that the Password
                // setter knows whether to persist the value.
                Settings.LoginAutomatically = loginAutomatically;
                Settings.Username = username;
                Password = password;
                
                // When auto-login is off, any password stored by an earlier session is wiped,
                // because the setter above skipped Settings.Password.
                if(!loginAutomatically)
                {
                    Settings.Password = string.Empty;
                }
            }
            else
            {
                token = string.Empty;
            }

            return token;
        }
        /// <summary>
        /// Sends the raw login request without a refresh delegate. A null response, or any response
        /// containing Device Not Registered, yields null. Otherwise double quotes are stripped, so
        /// a body of abc wrapped in quotes becomes abc.
        /// </summary>
        private async Task<string> Login(string username, string password, bool saveToken = true)
        {
            string deviceType = GetDeviceType();

            var token = await _apiService.Request(() => _refitService.Login(username, password, deviceType, DeviceInfoHelper.DeviceId));

            if (token == null || token == "Device Not Registered" || token.Contains("Device Not Registered"))
            {
                return null;
            }

            token = token.Replace("\"","");

            // Saving sets the expiry 24 hours ahead. RefreshToken checks it with a one-hour
            // margin, so a saved token is renewed on the first refreshed request after about 23
            // hours.
            if (saveToken && !string.IsNullOrWhiteSpace(token))
            {
                Settings.PrivateAccessToken = token;
                Settings.TokenExpirationDate = DateTime.UtcNow.AddHours(24); //+24h
            }

            return token;
        }

        public async Task<UserModel> GetUserInfo()
        {
            var user = await _apiService.Request(()=> _refitService.GetUserInfo(), RefreshToken);
            
            return user?.UserApiModelToUserModel();
        }

        public async Task<bool> UpdateUserInfo(UserModel user)
        {
            return await _apiService.Request(() => _refitService.UpdateUserInfo(user.UserModelToUserApiModel()), RefreshToken);
        }

        public async Task<bool> ChangePassword(string oldPassword, string newPassword)
        {
            return await _apiService.Request(()=> _refitService.ChangePassword(oldPassword, newPassword), RefreshToken);
        }

        public async Task<SubscriptionInfoApiModel> GetSubscriptionInfo()
        {
            return await _apiService.Request(()=> _refitService.GetSubscriptionInfo(), RefreshToken);
        }

        public async Task<bool> PostSubscriptionInfo(SubscriptionInfoApiModel subscriptionInfo)
        {
            return await _apiService.Request(() => _refitService.PostSubscriptionInfo(subscriptionInfo), RefreshToken);
        }

        public async Task<SubscriptionOffersApiModel> GetSubscriptionOffers()
        {
            return await _apiService.Request(()=> _refitService.GetSubscriptionOffers(), RefreshToken);
        }

        /// <summary>
        /// Renews when forced, when the token is blank, or when it expires within the next hour.
        /// For example, with expiry at 12:00 UTC, a request at 11:10 triggers renewal and one at
        /// 10:50 does not. A blank Password means a device-account login; otherwise the stored
        /// username and the in-memory password are used. Failures are logged and not thrown.
        /// </summary>
        private async Task RefreshToken(bool forceRefresh = false)
        {
            if (forceRefresh || (Settings.TokenExpirationDate < DateTime.UtcNow.AddHours(1) || string.IsNullOrWhiteSpace(Settings.PrivateAccessToken)))
            {
                if (string.IsNullOrWhiteSpace(Password))
                {
                    var token = await Login();
                    if (string.IsNullOrEmpty(token))
                    {
                        LogHelper.Error(new Exception("Refresh Token - Failed to get new token for device login"), $"Device ID={DeviceInfoHelper.DeviceId}");
                    }
                }
                else
                {
                    var token = await Login(Settings.Username, Password, saveToken: true);
                    if (string.IsNullOrEmpty(token))
                    {
                        LogHelper.Error(new Exception("Refresh Token - Failed to get new token for user login"), $"Device ID={DeviceInfoHelper.DeviceId}");
                        // The alert is posted to the main thread because RefreshToken can run on a
                        // background task, such as the Task.Run in UpdateFilterFromApi.
                        MainThread.BeginInvokeOnMainThread(() => UserDialogs.Instance.Alert("Failed to login your user! You may have changed your password or username. Restart the app and login again."));
                    }
                }
            }
        }

        /// <summary>
        /// Creates a help-desk ticket from the contact form. When debug info is requested, up to
        /// three log files are uploaded first. Returns the result of the ticket creation request.
        /// </summary>
        public async Task<bool> SendSupportMessage(ContactMessageModel contactMessageModel)
        {
            // The credentials string is ASCII-encoded and then Base64-encoded into an HTTP Basic
            // authorization header on the client created below.
            var bytes = Encoding.ASCII.GetBytes(ConstantHelper.ZendeskCredentials);
            if (this._deskApiService == null)
            {
                var deskHandler = new HttpClient() { BaseAddress = new Uri(ConstantHelper.BaseZendeskUrl), Timeout = TimeSpan.FromSeconds(ConstantHelper.RequestTimeout) };
                deskHandler.DefaultRequestHeaders.Authorization =
                    new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", Convert.ToBase64String(bytes));
                this._deskApiService = RestService.For<IZendeskApiService>(deskHandler);
            }

            AttachmentResponseApiModel response = null;
            if(contactMessageModel.IsIncludeDebugInfo)
            {
                //1.Send current loger
                var currentBytes = LogHelper.GetCurrentLogBytes();
                if (currentBytes != null)
                {
                    // The first upload's response holds an upload token. Later uploads pass it so
                    // their files join the same upload, and the ticket references it.
                    response = await _apiService.Request(() => _deskApiService.FirstAttachment(new ByteArrayPart(currentBytes, "CurrentSessionLoger.log"), "CurrentSessionLoger.log"));
                }
                //2.Send last session loger
                var lastBytes = LogHelper.GetLastSessionLogBytes();
                if (lastBytes != null)
                {
                    // If the current log was missing or its upload returned nothing, response is
                    // null and this upload is sent with a null token.
                    await _apiService.Request(() => _deskApiService.AdditionalAttachment(new ByteArrayPart(lastBytes, "LastSessionLoger.log"), "LastSessionLoger.log", response?.upload?.token));
                }
                //3.Send permanent loger
                var permanentBytes = LogHelper.GetPermanentLogBytes();
                if (permanentBytes != null)
                {
                    await _apiService.Request(() => _deskApiService.AdditionalAttachment(new ByteArrayPart(permanentBytes, "PermanentLogger.log"), "PermanentLogger.log", response?.upload?.token));
                }
            }
            //4.Send final ticket
            var ticket = new TicketApiModel
            {
                ticket = new TicketApiModel.Ticket
                {
                    subject = contactMessageModel.Subject,
                    comment = new TicketApiModel.Comment
                    {
                        body = contactMessageModel.Message
                    },
                    requester = new TicketApiModel.Requester
                    {
                        name = contactMessageModel.Name,
                        email = contactMessageModel.Email
                    }
                }
            };
            if(response != null)
            {
                ticket.ticket.comment.uploads = new List<string>();
                // Only the first upload's token is attached, as the single entry in uploads.
                ticket.ticket.comment.uploads.Add(response.upload.token);
            }
           
            ticket.ticket.custom_fields = new List<TicketApiModel.Custom_Field>();

            // Platforms other than Android and iOS leave the platform field as an empty string.
            string devicePlatform = "";
            switch(Plugin.DeviceInfo.CrossDeviceInfo.Current.Platform)
            {
                case Plugin.DeviceInfo.Abstractions.Platform.Android:
                    devicePlatform = "Android";
                    break;
                case Plugin.DeviceInfo.Abstractions.Platform.iOS:
                    devicePlatform = "iOS";
                    break;
            }

            string deviceModel = Plugin.DeviceInfo.CrossDeviceInfo.Current.DeviceName;
            string deviceBuild = Plugin.DeviceInfo.CrossDeviceInfo.Current.Version;

            // Three custom fields carry the platform, the device model and the OS version under
            // the help-desk's fixed field ids.
            ticket.ticket.custom_fields.Add(new TicketApiModel.Custom_Field
            {
                id = 360029550171,
                value = devicePlatform
            });
            ticket.ticket.custom_fields.Add(new TicketApiModel.Custom_Field
            {
                id = 360029689871,
                value = deviceModel
            });
            ticket.ticket.custom_fields.Add(new TicketApiModel.Custom_Field
            {
                id = 360029619992,
                value = deviceBuild
            });

            var sendResult =  await _apiService.Request(()=> _deskApiService.CreateTicket(ticket));
            return sendResult;
        }

        /// <summary>
        /// Restores a pending store purchase to the backend. It does nothing unless a purchasing
        /// username is recorded, matches the logged-in username, and the access manager reports a
        /// registered trial or an expired trial. The pending username and product id are cleared
        /// when the purchase is out of date, has no token, is not found, or is saved. They are kept
        /// when the backend rejects it or an exception occurs, so a later call tries again.
        /// </summary>
        public async Task VerifySubscriptionAsync()
        {
            IAccessManager accessManager = IOContainer.Container.Resolve<IAccessManager>();
            if (!string.IsNullOrEmpty(Settings.PurchasingUsername) && Settings.PurchasingUsername == Settings.Username
                && (accessManager.AccessState == AccessStateEnum.UserRegisteredTrial
                || accessManager.AccessState == AccessStateEnum.UserRegisteredTrialExpired))
            {
                try
                {
                    IEnumerable<InAppBillingPurchase> purchases = null;

                    if (DeviceInfo.Platform == DevicePlatform.Android)
                    {
                        LogHelper.Info($"Start restoring subscription for {Settings.PurchasingUsername}. Connecting to Store using ConnectAsync");
                        await CrossInAppBilling.Current.DisconnectAsync();
                        await CrossInAppBilling.Current.ConnectAsync(ItemType.Subscription);

                        LogHelper.Info($"Getting list of purchases using GetPurchasesAsync for {Settings.PurchasingUsername}");
                        purchases = await CrossInAppBilling.Current.GetPurchasesAsync(ItemType.Subscription, null);
                    }
                    else if (DeviceInfo.Platform == DevicePlatform.iOS)
                    {
                        var purchaseHistoryService = IOContainer.Container.Resolve<IPurchaseHistoryService>();
                        LogHelper.Info($"Getting list of purchases using GetPurchasesHistoryAsync for {Settings.PurchasingUsername}");
                        purchases = await purchaseHistoryService.GetPurchasesHistoryAsync();
                    }

                    // On platforms other than Android and iOS, purchases stays null, which leads
                    // to the not-found branch below.
                    LogHelper.Info($"Filtering list of purchases for {Settings.PurchasingUsername} to find specific purchase");
                    string savedProductId = Settings.PurchasingProductId;
                    // Keeps purchases whose product id contains the saved one, sorts them by
                    // transaction date in ascending order and restricts them to the recognised
                    // subscription product ids. LastOrDefault then takes the most recent matching
                    // transaction.
                    var purchase = purchases?.Where(item => item.ProductId.Contains(savedProductId)).OrderBy(item => item.TransactionDateUtc).Where(item => item.ProductId.Contains("com.ydl") || item.ProductId.Contains(ConstantHelper.MonthlySubscriptionId) || item.ProductId.Contains(ConstantHelper.YearlySubscriptionId)).LastOrDefault();
                    if (purchase != null)
                    {
                        LogHelper.Info($"Purchase for restoring was found. " +
                            $"Username: {Settings.PurchasingUsername}, " +
                            $"productId: {purchase.ProductId}, " +
                            $"transactionId: {purchase.Id}");

                        // isTested is true for restored, purchased or payment-pending states, and
                        // it only relaxes the yearly check below.
                        bool isTested = (purchase.State == PurchaseState.Restored || purchase.State == PurchaseState.Purchased || purchase.State == PurchaseState.PaymentPending);
                        // A monthly product is out of date once a month has passed since the
                        // transaction, whatever its state. A yearly product is rejected only when
                        // a year has passed and its state is outside the isTested set. For
                        // example, a monthly purchase made 40 days ago is rejected, while a yearly
                        // purchase made 400 days ago in Purchased state passes. Monthly ids are
                        // matched with Contains, the yearly constant with equality.
                        if (((purchase.ProductId.Contains(ConstantHelper.MonthlySubscriptionId) || purchase.ProductId.Contains("com.ydl.monthly")) && purchase.TransactionDateUtc.AddMonths(1) <= DateTime.UtcNow) || ((purchase.ProductId == ConstantHelper.YearlySubscriptionId || purchase.ProductId.Contains("com.ydl.yearly")) && (purchase.TransactionDateUtc.AddYears(1) <= DateTime.UtcNow) && !isTested))
                        {
                            LogHelper.Error(null, $"During restoring occurred error. Purchase has wrong state or subscription is" +
                                $" out of date. Username: {Settings.PurchasingUsername}, " +
                                $"purchaseState: {purchase.State}, transactionDateUtc: " +
                                $"{purchase.TransactionDateUtc}, productId: {purchase.ProductId}, transactionId: {purchase.Id}");

                            Settings.PurchasingUsername = string.Empty;
                            Settings.PurchasingProductId = string.Empty;
                            return;
                        }

                        // A purchase without a token is looked up in the local purchase repository
                        // by transaction id. If no stored token is found, the restore is
                        // abandoned.
                        if (string.IsNullOrEmpty(purchase.PurchaseToken))
                        {
                            LogHelper.Info($"Getting PurchaseToken from localDb. Username: {Settings.PurchasingUsername}, " +
                                $"purchaseState: {purchase.State}, transactionDateUtc: {purchase.TransactionDateUtc}, " +
                                $"productId: {purchase.ProductId}, transactionId: {purchase.Id}");

                            UserPurchaseDbModel purchaseDbModel = null;

                            LogHelper.Info($"Getting purchase by id from localDb. Username: {Settings.PurchasingUsername}, " +
                                $"purchaseState: {purchase.State}, transactionDateUtc: {purchase.TransactionDateUtc}, " +
                                $"productId: {purchase.ProductId}, transactionId: {purchase.Id}");

                            purchaseDbModel = _purchaseRepository.GetPurchaseById(purchase.Id);
                            if (purchaseDbModel == null || string.IsNullOrEmpty(purchaseDbModel.PurchaseToken))
                            {
                                LogHelper.Error(null, $"Specified purchase was not found in localDb or it had empty PurchaseToken. " +
                                    $"Username: {Settings.PurchasingUsername}, " +
                                    $"purchaseState: {purchase.State}, transactionDateUtc: " +
                                    $"{purchase.TransactionDateUtc}, productId: {purchase.ProductId}, transactionId: {purchase.Id}");

                                Settings.PurchasingUsername = string.Empty;
                                Settings.PurchasingProductId = string.Empty;
                                return;
                            }
                            else
                            {
                                LogHelper.Info($"PurchaseToken was successfully found in localDb. " +
                                    $"Username: {Settings.PurchasingUsername}, " +
                                    $"purchaseState: {purchase.State}, transactionDateUtc: " +
                                    $"{purchase.TransactionDateUtc}, productId: {purchase.ProductId}, " +
                                    $"transactionId: {purchase.Id}");
                                purchase.PurchaseToken = purchaseDbModel.PurchaseToken;
                            }
                        }

                        // The token is stored in Settings before posting, so it is kept even when
                        // the backend save returns false.
                        Settings.SubscriptionToken = purchase.PurchaseToken;

                        SubscriptionInfoApiModel subscriptionInfoApi = new SubscriptionInfoApiModel
                        {
                            StoreSubscriptionPayType = DeviceInfo.Platform == DevicePlatform.Android ? ConstantHelper.Google : ConstantHelper.Apple,
                            StoreSubscriptionId = purchase.ProductId,
                            StoreSubscriptionToken = purchase.PurchaseToken
                        };

                        if (await PostSubscriptionInfo(subscriptionInfoApi))
                        {
                            LogHelper.Info($"Subscription WAS SUCCESSFULLY saved on remoteDb. " +
                                $"PostSubscriptionInfo returned: true. " +
                                $"Username: {Settings.PurchasingUsername}, " +
                                $"purchaseState: {purchase.State}, transactionDateUtc: {purchase.TransactionDateUtc}, " +
                                $"productId: {purchase.ProductId}, transactionId: {purchase.Id}");

                            Settings.PurchasingUsername = string.Empty;
                            Settings.PurchasingProductId = string.Empty;
                        }
                        else
                        {
                            LogHelper.Error(null, $"Subscription WAS NOT saved on remoteDb. " +
                                $"PostSubscriptionInfo returned: false. " +
                                $"Username: {Settings.PurchasingUsername}, " +
                                $"purchaseState: {purchase.State}, transactionDateUtc: {purchase.TransactionDateUtc}, " +
                                $"productId: {purchase.ProductId}, transactionId: {purchase.Id}");
                        }

                        LogHelper.Info($"Updating access state using UpdateAccessState. Username: {Settings.Username}");
                        // Access state is refreshed whether or not the post succeeded.
                        await accessManager.UpdateAccessState();
                    }
                    else
                    {
                        LogHelper.Error(null, $"During filtering of user's purchases there was not found needed purchase. Username: {Settings.PurchasingUsername}");

                        Settings.PurchasingUsername = string.Empty;
                        Settings.PurchasingProductId = string.Empty;
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Error(ex);
                }
                finally
                {
                    // Runs on every path, including the early returns and the iOS path, so the
                    // billing connection is closed each time.
                    await CrossInAppBilling.Current.DisconnectAsync();
                }
            }
        }

        /// <summary>
        /// Unlike RegisterDevice, success here requires the response to be Success wrapped in
        /// double quotes. On success the in-memory password is dropped, so RefreshToken falls back
        /// to the device login.
        /// </summary>
        public async Task<bool> Deactivate()
        {
            var response = await _apiService.Request(() => _refitService.Deactivate());
            if(response == "\"Success\"")
            {
                _password = null;
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// These three calls pass no refresh delegate and return the request task directly without
        /// awaiting it.
        /// </summary>
        public Task<TrialDaysApiModel> GetRegistrationTrialDays()
        {
            return _apiService.Request(() => _refitService.GetRegistrationTrialDays());
        }
        public Task<CodeActivationApiModel> GetActivationCode()
        {
            return _apiService.Request(() => _refitService.GetActivationCode());
        }
        public Task<CodeActivationStatusApiModel> GetActivationCodeStatus(string activationCode)
        {
            return _apiService.Request(() => _refitService.GetActivationCodeStatus(activationCode));
        }
        
        
        /// <summary>
        /// Success requires the quoted response text, as in Deactivate.
        /// </summary>
        public async Task<bool> SendGuideToEmail(int id, string email)
        {
            var response = await _apiService.Request(() => _refitService.SendGuideToEmail(id, email));
            if (response == "\"Success\"")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Maps the device kind to the string sent with login, registration and device info. FireTV
        /// and AndroidTV get their own constants, while phones, tablets and any other kind use
        /// DeviceInfoHelper.DeviceType.
        /// </summary>
        private string GetDeviceType()
        {
            if (IOContainer.TypeOfDevice == ConstantHelper.TypeOfDevice.AndroidPhone ||
               IOContainer.TypeOfDevice == ConstantHelper.TypeOfDevice.iPhoneOrIPad)
            {
                return DeviceInfoHelper.DeviceType;
            }
            else if (IOContainer.TypeOfDevice == ConstantHelper.TypeOfDevice.FireTV)
            {
                return ConstantHelper.FireTVDeviceType;
            }
            else if (IOContainer.TypeOfDevice == ConstantHelper.TypeOfDevice.AndroidTV)
            {
                return ConstantHelper.AndroidTVDeviceType;
            }
            else
            {
                return DeviceInfoHelper.DeviceType;
            }
        }

        #region async/await version
        /// <summary>
        /// Awaitable counterpart of GetFilters, with the callback order reversed. The API refresh
        /// finishes and reports its filter first. The repository filter is then read, including the
        /// just-stored data when the request succeeded, and reported second.
        /// </summary>
        public async Task GetFiltersAsync(Func<FilterModel, Task> callBack, FilterTargetTypeEnum targetType, bool IncludeTeachersImage = false)
        {

            LogHelper.Debug();

            await UpdateFilterFromApiAsync(callBack, IncludeTeachersImage);
            FilterModel filter = GetFilters(false, targetType);

            await callBack.Invoke(filter);
        }

        /// <summary>
        /// Does the same as UpdateFilterFromApi but returns a Task, so the caller waits for the
        /// storage and the awaited callback before continuing.
        /// </summary>
        private async Task UpdateFilterFromApiAsync(Func<FilterModel, Task> callBack, bool IncludeTeachersImage = false)
        {
            LogHelper.Debug("Started");

            FilterModel filter = null;
            FilterSetApiModel filterApi = null;

            await Task.Run(async () =>
            {
                filterApi = await _apiService.Request(() => _refitService.GetFilters(), RefreshToken);
                if (IncludeTeachersImage && filterApi != null)
                {
                    FilterSetApiModel filtersWithImages = await _apiService.Request(() => _refitService.GetFiltersWithTeacherImages());
                    // Same inner join by ID as in UpdateFilterFromApi: teachers missing from
                    // either list are dropped.
                    if (filtersWithImages != null)
                        filterApi.Teachers = filtersWithImages.Teachers.Join(filterApi.Teachers, teacherWithImage => teacherWithImage.ID, teacher => teacher.ID, (teacherWithImage, teacher) => new FilterItemApiModel { ID = teacher.ID, FilterItemName = teacher.FilterItemName, Description = teacher.Description, ImageUrl = teacherWithImage.ImageUrl }).ToList();
                }
                filter = FilterMapper.FilterSetModelApiToFilterModel(filterApi);

            });

            // As in the void version, a failed request leaves the stored filter and sort data
            // unchanged.
            if (filterApi != null)
            {
                _filterRepository.InsertOrUpdateFilterOptions(filterApi);
                _filterRepository.InsertOrUpdateSortingOptions(FilterMapper.SortOptionsApiToSortOptionsDb(filterApi.SortOptions));
                _downloadsFilterRepository.InsertOrUpdateFilterOptions(filterApi);
            }

            LogHelper.Debug("Finished");
            await callBack.Invoke(filter);
        }
        #endregion

    }
}
