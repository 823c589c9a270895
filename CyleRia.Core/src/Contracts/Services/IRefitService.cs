/*
 * Describes the REST endpoints as a Refit interface. Refit generates the client and fills each
 * braced {name} in a route from the parameter of that name, with URL encoding. It serializes
 * [Body] arguments into the request body and by default throws ApiException on a non-success
 * status, so a Task without a result only reports success or failure. The access_token_key text
 * has no braces, so Refit itself leaves it unchanged in the URL.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Refit;
using CyleRia.Core.Models.Api;

namespace CyleRia.Core.Contracts.Services
{
    public interface IRefitService
    {
        [Get("/api/TrialDays?AccessToken=access_token_key")]
        Task<TrialDaysApiModel> GetRegistrationTrialDays();

        /// <summary>
        /// Methods returning Task&lt;string&gt; get the raw response body as text, not a
        /// deserialized model.
        /// </summary>
        [Post("/api/ProgramGuideEmail/{id}/?AccessToken=access_token_key&email={email}")]
        Task<string> SendGuideToEmail(int id, string email);

        [Post("/api/ActivationCode?AccessToken=access_token_key&ActivationCode={activationCode}")]
        Task<CodeActivationStatusApiModel> GetActivationCodeStatus(string activationCode);

        [Get("/api/ActivationCode?AccessToken=access_token_key")]
        Task<CodeActivationApiModel> GetActivationCode();

        [Post("/api/DeactivateDevice?AccessToken=access_token_key")]
        Task<string> Deactivate();

        [Get("/api/Filters2?AccessToken=access_token_key")]
        Task<FilterSetApiModel> GetFiltersWithTeacherImages();

        [Get("/api/Filters?AccessToken=access_token_key")]
        Task<FilterSetApiModel> GetFilters();

        /// <summary>
        /// The default pageName contains a space, which Refit escapes when it places the value in
        /// the query.
        /// </summary>
        [Get("/api/Page?AccessToken=access_token_key&pageName={pageName}")]
        Task<HomePageDataApiModel> HomePageDetails(string pageName = "Home Page");

        /// <summary>
        /// The POST carries the filter in the body while paging stays in the query, and page and
        /// countPerPage are passed through without checks here.
        /// </summary>
        [Post("/api/Classes?pageNum={page}&numPerPage={countPerPage}&AccessToken=access_token_key")]
        Task<ClassesCollectionApiModel> GetClasses([Body] ClassFiltersApiModel filter, int page, int countPerPage);

        [Get("/api/Class/{id}?AccessToken=access_token_key")]
        Task<ClassApiModel> GetClassDetails(int id);

        [Post("/api/Favorite?AccessToken=access_token_key")]
        Task PostFavorites([Body] IEnumerable<FavoriteApiModel> favorites);

        [Post("/api/MyNotesPost?AccessToken=access_token_key")]
        Task PostNotes([Body] object notes);

        [Post("/api/Review?AccessToken=access_token_key")]
        Task PostReview([Body] ReviewApiModel review);

        [Post("/api/ReviewComment?AccessToken=access_token_key")]
        Task PostComment([Body] ReviewCommentApiModel review);

        /// <summary>
        /// Ping sends no access token and has no result, so reaching the server shows only as the
        /// task completing rather than faulting.
        /// </summary>
        [Get("/api/Utility")]
        Task Ping();

        [Post("/api/MediaLog/{classId}?accessToken=access_token_key&mediaType={mediaType}")]
        Task MediaLog(int classId, string mediaType);

        [Get("/api/ProgramCategories?AccessToken=access_token_key")]
        Task<List<ProgramCategoryApiModel>> GetProgramCategories();

        /// <summary>
        /// Shares the /api/Programs route with GetAllPrograms, and only the programCatId query
        /// value tells the two requests apart.
        /// </summary>
        [Get("/api/Programs?programCatId={id}&AccessToken=access_token_key")]
        Task<ProgramCollectionApiModel> GetProgramsByCategory(int id);

        [Get("/api/Program/{id}?AccessToken=access_token_key")]
        Task<ProgramApiModel> GetProgramDetails(int id);

        [Get("/api/ProgramClasses/{id}?AccessToken=access_token_key")]
        Task<ClassesCollectionApiModel> GetProgramClasses(int id);

        [Get("/api/Programs?AccessToken=access_token_key")]
        Task<ProgramCollectionApiModel> GetAllPrograms();

        [Post("/api/Challenge/{programId}?email={email}&AccessToken=access_token_key")]
        Task SubscribeForCallenge(int programId, string email);

        [Post("/api/Device&not_log")]
        Task<string> RegisterDevice([Body] object info);

        /// <summary>
        /// Looks a device up by type and id, without the access_token_key query value used by most
        /// other calls.
        /// </summary>
        [Get("/api/Device?deviceType={deviceType}&deviceId={deviceId}")]
        Task<DeviceInfoApiModel> GetDeviceInfo(string deviceType, string deviceId);

        [Get("/api/AccessMode?AccessToken=access_token_key")]
        Task<AccessInfoApiModel> GetAccessMode();

        /// <summary>
        /// Unlike most calls, the AccessToken value here is a braced placeholder filled from the
        /// caller's deviceToken argument.
        /// </summary>
        [Post("/api/Register?AccessToken={deviceToken}&not_log")]
        Task Register([Body] UserApiModel user, string deviceToken);

        /// <summary>
        /// Credentials and device identifiers are bound into the query string of a GET, and the
        /// response body comes back as text.
        /// </summary>
        [Get("/api/Provide?Name={username}&Part={password}&DeviceType={deviceType}&DeviceId={deviceId}&not_log")]
        Task<string> Login(string username, string password, string deviceType, string deviceId);

        [Get("/api/User?AccessToken=access_token_key")]
        Task<UserApiModel> GetUserInfo();

        [Put("/api/User?AccessToken=access_token_key")]
        Task UpdateUserInfo([Body] UserApiModel user);

        [Put("/api/Password?accessToken=access_token_key&oldPassword={oldPassword}&newPassword={newPassword}&not_log")]
        Task ChangePassword(string oldPassword, string newPassword);

        [Get("/api/Subscription?AccessToken=access_token_key")]
        Task<SubscriptionInfoApiModel> GetSubscriptionInfo();

        [Post("/api/Subscription?accessToken=access_token_key")]
        Task PostSubscriptionInfo([Body] SubscriptionInfoApiModel info);

        [Get("/api/SubscriptionOffers?AccessToken=access_token_key")]
        Task<SubscriptionOffersApiModel> GetSubscriptionOffers();
    }
}
