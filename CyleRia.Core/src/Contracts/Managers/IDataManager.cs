/*
 * Declares the app's data-access surface: filters and sort options chosen by FilterTargetTypeEnum,
 * class and program queries, reviews, comments, notes, favorites, device and account calls, and
 * subscription and activation queries. Most operations are asynchronous and return a bool or a
 * model. Filter retrieval instead hands its FilterModel to a caller-supplied callback, in both a
 * plain-delegate and an async-delegate form. Saving filter and sort state comes in separate
 * all-classes and favorites variants.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CyleRia.Core.Models.Api;
using CyleRia.Core.Models.Enums;
using CyleRia.Core.Models.Views;

namespace CyleRia.Core.Contracts.Managers
{
    public interface IDataManager
    {
        string Password { get; set; }

        /// <summary>
        /// Returns void and delivers the FilterModel only through callBack, so callers handle the
        /// result inside the delegate; IncludeTeachersImage defaults to false.
        /// </summary>
        void GetFilters(Action<FilterModel> callBack, FilterTargetTypeEnum targetType, bool IncludeTeachersImage = false);

        void SaveAllClassesFilterState(FilterModel filter);

        void ClearClassesFilter();

        void SaveFavoritesFilterState(FilterModel filter);

        /// <summary>
        /// Yields an unnamed tuple of a ClassModel list plus four integers; favoritesOnly defaults
        /// to false, page to 0 and countPerPage to 20.
        /// </summary>
        Task<(List<ClassModel>, int, int, int, int)> GetClasses(FilterModel filter, string sortType, bool favoritesOnly = false, int page = 0, int countPerPage = 20);

        FilterModel GetSelectedFilters(FilterTargetTypeEnum targetType);

        Task<List<SortOptionModel>> GetSortingOptions(FilterTargetTypeEnum targetType);

        void SaveAllClassesSelectedSortOption(SortOptionModel sortOption);

        void SaveFavoritesSelectedSortOption(SortOptionModel sortOption);

        Task<ClassModel> GetClassDetails(int id);

        Task<bool> LogMedia(int classId, string mediatype);

        Task<bool> SaveNotes(int parentId, string notes);

        Task<bool> PostReview(ReviewModel review, int parentId);

        Task<bool> PostComment(ReviewModel comment, int parentId);

        Task<bool> PostIsFavorite(int id, bool isFavorite);

        Task<bool> RemoveFromFavorite(List<ClassModel> classes);

        Task<List<ProgramCategoryModel>> GetProgramCategories();

        Task<List<ProgramModel>> GetPrograms(int? idCategory = null);

        Task<ProgramModel> GetProgramDetails(int id);

        Task<(List<ClassCategoryModel>, List<ProgramCategoryModel>)> GetHomePageData();

        Task<bool> SubscribeForChallenge(int programId, string email);

        Task<bool> RegisterDevice();

        Task<DeviceInfoApiModel> GetDeviceInfo();

        /// <summary>
        /// Yields an AccessStateEnum paired with a double.
        /// </summary>
        Task<(AccessStateEnum, double)> GetAccessMode();

        Task<bool> Register(UserModel user);

        /// <summary>
        /// One overload takes no arguments; the next takes a loginAutomatically flag with explicit
        /// credentials. Both yield a string.
        /// </summary>
        Task<string> Login();

        Task<string> Login(bool loginAutomatically, string username, string password);

        Task<UserModel> GetUserInfo();

        Task<bool> UpdateUserInfo(UserModel user);

        Task<bool> ChangePassword(string oldPassword, string newPassword);

        Task<bool> SendSupportMessage(ContactMessageModel contactMessageModel);

        Task<SubscriptionInfoApiModel> GetSubscriptionInfo();

        Task<bool> PostSubscriptionInfo(SubscriptionInfoApiModel subscriptionInfo);

        Task<SubscriptionOffersApiModel> GetSubscriptionOffers();

        Task VerifySubscriptionAsync();

        Task<bool> Deactivate();

        Task<CodeActivationApiModel> GetActivationCode();

        Task<CodeActivationStatusApiModel> GetActivationCodeStatus(string activationCode);

        Task<bool> SendGuideToEmail(int id, string email);

        Task<TrialDaysApiModel> GetRegistrationTrialDays();

        /// <summary>
        /// Async counterpart of GetFilters: the callback returns a Task, so callers can await their
        /// work on the FilterModel.
        /// </summary>
        Task GetFiltersAsync(Func<FilterModel, Task> callBack, FilterTargetTypeEnum targetType, bool IncludeTeachersImage = false);
    }
}
