/*
 * Keeps app-wide settings in one place: navigation keys, service addresses, tokens, store and
 * product ids, home-section and category ids, input length limits, trial lengths, popup and
 * analytics names, and the device type enum. Nearly all members are public static fields without
 * readonly, so any code can reassign them at runtime and every reader sees the change. Only the
 * nested event-name class uses const, and its values are copied into calling code when that code
 * is compiled.
 */
using System.Collections.Generic;

namespace CyleRia.Core.Helpers
{
    public class ConstantHelper
    {
        /// <summary>
        /// Defaults to 0 until some code assigns it.
        /// </summary>
        public static double NavigationBarHeight;

        public static bool ShowCopyDeviceIdButton = false;
        /// <summary>
        /// nameof makes each key equal to its own field name, so ClassParameter holds
        /// "ClassParameter". Renaming a field therefore also changes its key string.
        /// </summary>
        public static string ClassParameter = nameof(ClassParameter);
        public static string FilterParameter = nameof(FilterParameter);
        public static string KeywordSearchParameter = nameof(KeywordSearchParameter);
        public static string SearchModeParameter = nameof(SearchModeParameter);
        public static string FilterTargetTypeParameter = nameof(FilterTargetTypeParameter);
        public static string ProgramParameter = nameof(ProgramParameter);
        public static string ReviewsParameter = nameof(ReviewsParameter);
        public static string BaseContentParameter = nameof(BaseContentParameter);
        public static string MediaUrlParameter = nameof(MediaUrlParameter);
        public static string UserModelParameter = nameof(UserModelParameter);
        public static string NavigatedFromParameter = nameof(NavigatedFromParameter);
        public static string NavigatingToParameter = nameof(NavigatingToParameter);
        public static string ProgramCategoryParameter = nameof(ProgramCategoryParameter);
        public static string GoalPageParameter = nameof(GoalPageParameter);
        public static string PopupPageTypeParameter = nameof(PopupPageTypeParameter);
        public static string NavigateToAfterLogin = nameof(NavigateToAfterLogin);
        public static string CancelEditingProgileParameter = nameof(CancelEditingProgileParameter);
        public static string UpdateFavoriteParameter = nameof(UpdateFavoriteParameter);
        public static string NavigatedFromProgram = nameof(NavigatedFromProgram);

        public static string BaseImageUrl = "https://media-storage.stretchstudio.example/media/Protected/";
        public static string BaseProgramImageUrl = "https://media-storage.stretchstudio.example/api-images";
        /// <summary>
        /// Suffix appended to media manifest addresses to request the HLS (m3u8) format.
        /// </summary>
        public static string StreamFormat = "(format=m3u8-aapl)";
        public static string BaseApiUrl = "https://api.stretchstudio.example";
        public static string ProgramSharingBaseUrl = "https://www.stretchstudio.example/Utilities/ProgramDisplay/tabid/359/prodid/";
        /// <summary>
        /// Built from StreamFormat at type initialization. Static fields initialize in text order,
        /// so StreamFormat must stay declared above this line, or the concatenation would see null
        /// and drop the suffix.
        /// </summary>
        public static string YogaForBeginnersVideoUrl = "https://mediaservice.stretchstudio.example/928422db-e2b0-420a-8008-5c5c1d923023/Styles-of-Yoga.ism/manifest" + StreamFormat;
        public static string YogaAboutWebSite = "https://www.stretchstudio.example/";
        public static string PrivacyPolicyWebSite = "https://www.stretchstudio.example/Footer/TermsofUse.aspx";
        public static string YogaShareApp = "https://join.stretchstudio.example/app/";
        public static string BaseZendeskUrl = "https://support.stretchstudio.example";
        // The support desk's "user/token:key" credentials are not built in; the environment the app runs in supplies them.
        public static string ZendeskCredentials = System.Environment.GetEnvironmentVariable("ZENDESK_CREDENTIALS") ?? string.Empty;
        public static string SuportUrl = "http://app.stretchstudio.example";
        public static string ManageAndroidSubscriptionUrl = "https://play.google.com/store/account/subscriptions";
        public static string ManageIOsSubscriptionUrl = "itms-apps://apps.apple.com/account/subscriptions";

        /// <summary>
        /// Default token that CustomHttpHandler adds as the AccessToken query parameter to requests
        /// that carry none.
        /// </summary>
        public static string PublicAccessToken = "YOUR_PUBLIC_ACCESS_TOKEN";
        public static string DeviceUsername = "!DEVICE!";
        public static string TVDeviceUsername = "!ACTDEVICE!";
        /// <summary>
        /// Display names that match the FireTV and AndroidTV members of TypeOfDevice below.
        /// </summary>
        public static string FireTVDeviceType = "Fire TV";
        public static string AndroidTVDeviceType = "Android TV";
        public static string DeskConsumerKey = "YOUR_DESK_CONSUMER_KEY";
        public static string DeskConsumerKeySecret = "YOUR_DESK_CONSUMER_KEY_SECRET";
        public static string DeskTokenKey = "YOUR_DESK_TOKEN_KEY";
        public static string DeskTokenKeySecret = "YOUR_DESK_TOKEN_KEY_SECRET";
        /// <summary>
        /// The two media-type labels separate downloaded media from streamed media.
        /// </summary>
        public static string DownloadMediaType = "Download";
        public static string StreamMediaType = "Stream";

        public static int RequestTimeout = 20;

        /// <summary>
        /// The beginners program id is an int, while the beginner style id below is a string.
        /// Category 75 also appears as an int in GoalItemsHelper.
        /// </summary>
        public static int BeginnersProgramsId = 165;
        public static (string, string) ClassesForBeginnersStyleId = ("75", "Beginner Yoga");
        /// <summary>
        /// Each entry pairs a section id with its title. Class section ids are strings here and
        /// program section ids below are ints, so callers must not mix the two lists.
        /// </summary>
        public static List<(string, string)> ClassesHomeSectionIds = new List<(string, string)>()
        {
            ("178", "Top Rated"),
            ("179", "What’s New"),
            ("180", "Audio Classes"),
        };
        public static List<(int, string)> ProgramsHomeSectionIds = new List<(int, string)>()
        {
            (181, "Popular Programs"),
        };

        /// <summary>
        /// Subscription product identifiers for the monthly and yearly plans.
        /// </summary>
        public static string MonthlySubscriptionId = "com.fenvanex.app.monthly";
        public static string YearlySubscriptionId = "com.fenvanex.app.yearly";

        public static string AndroidStoreId = "YOUR_ANDROID_STORE_ID";
        public static string iOSStoreId = "YOUR_IOS_STORE_ID";

        /// <summary>
        /// AppCenterHelper sends StartApplicationEvent right after reporting starts.
        /// </summary>
        public static string StartApplicationEvent = "Start application";
        public static string NavigatedVideoPlayerEvent = "Navigated to video player";
        public static string NavigatedAudioPlayerEvent = "Navigated to audio player";

        /// <summary>
        /// Length limits for account fields; each Min must stay below its Max. For example,
        /// usernames allow 5 to 100 characters and passwords allow 7 to 50.
        /// </summary>
        public static int MinUsernameLength = 5;
        public static int MaxUsernameLength = 100;
        public static int MaxDisplayNameLength = 128;
        public static int MaxFirstLastNameLength = 50;
        public static int MinPasswordLength = 7;
        public static int MaxPasswordLength = 50;

        /// <summary>
        /// Trial lengths in days. By name they pair with the DeviceRegisteredTrialExpired and
        /// UserRegisteredTrialExpired access states that BindingHelper checks.
        /// </summary>
        public static int DeviceRegisteredTrialDays = 5;
        public static int UserRegisteredTrialDays = 15;

        /// <summary>
        /// Popup names are literal strings that equal their field names. Unlike the nameof keys
        /// above, renaming one of these fields leaves its value unchanged.
        /// </summary>
        public static string AccessPopupPage = "AccessPopupPage";
        public static string ChangePasswordPopupPage = "ChangePasswordPopupPage";
        public static string RatingRequestPopupPage = "RatingRequestPopupPage";
        public static string SubscribeForChallengePopup = "SubscribeForChallengePopup";
        public static string NeedAccountToAccessPopup = "NeedAccountToAccessPopup";
        public static string NeedTrialOrSubAccessPopup = "NeedTrialOrSubAccessPopup";
        public static string NeedAccountToProceedPopup = "NeedAccountToProceedPopup";
        public static string JoinNowPopup = "JoinNowPopup";
        public static string DownloadsLimitPopup = "DownloadsLimitPopup";
        public static string RegistrationCompletePopup = "RegistrationCompletePopup";
        public static string RatingRequestAskPopup = "RatingRequestAskPopup";
        public static string RatingRequestRatePopup = "RatingRequestRatePopup";
        public static string RatingRequestSupportPopup = "RatingRequestSupportPopup";

        public static string Google = "Google";
        public static string Apple = "Apple";
        public static string Amazon = "Amazon";

        /// <summary>
        /// Unknown is the first member, so default(TypeOfDevice) is Unknown. AppCenterHelper treats
        /// Unknown as the phone case and the two TV members as the TV case.
        /// </summary>
        public enum TypeOfDevice
        {
            Unknown,
            FireTV,
            AndroidTV,
            Mobile,
            AndroidPhone,
            iPhoneOrIPad
        }

        /// <summary>
        /// Analytics event names in lower snake case, with their parameter keys nested below.
        /// </summary>
        public static class TrackerEvents
        {
            public static string FG_APP_OPENED = "fg_app_opened";
            public static string FG_TRAIL_FIVEDAY = "fg_trail_fiveday";
            public static string FG_INITIATE_SIGNUP = "fg_initiate_signup";
            public static string FG_COMPLETE_SIGNUP = "fg_complete_signup";
            public static string FG_USERNAME_SIGNIN = "fg_username_signin";
            public static string FG_TRAIL_FIFTEENDAY = "fg_trail_fifteenday";
            public static string FG_VIEW_DASHBOARD = "fg_view_dashboard";
            public static string FG_PREMIUM_INITIATE = "fg_premium_initiate";
            public static string FG_PREMIUM_COMPLETE = "fg_premium_complete";
            public static string FG_CLASSES_FILTER = "fg_classes_filter";
            public static string AF_PROGRAM_CLASSES = "af_program_classes";
            public static string AF_PROGRAM_PLAYVIDEO = "af_program_playvideo";
            public static string AF_ACCOUNT_UPDATEPROFILE = "af_account_updateprofile";
            public static string AF_CLASSES_PLAYVIDEO = "af_classes_playvideo";
            public static string AF_PROGRAM_REVIEW = "af_program_review";
            public static string AF_PROGRAM_POSTREVIEW = "af_program_postreview";
            public static string AF_PROGRAM_NOTES = "af_program_notes";
            public static string AF_CLASSES_REVIEW = "af_classes_review";
            public static string AF_CLASSES_POSTREVIEW = "af_classes_postreview";

            /// <summary>
            /// Parameter keys are lower-case words separated by spaces, not underscores.
            /// </summary>
            public static class Parameters
            {
                public static string CLASS_NAME = "class name";
                public static string RATING_VALUE = "rating value";
                public static string PROGRAM_NAME = "program name";
                public static string EMAIL_ADDRESS = "email address";
                public static string CLASSES_NAME = "classes name";
                public static string STYLE = "style";
                public static string TEACHER = "teacher";
                public static string LENGTH = "length";
                public static string LEVEL = "level";
                public static string INTENSITY = "intensity";
                public static string FOCUS = "focus";
                public static string MEDIA = "media";
                public static string PREMIUM_SERVICE_TYPE = "premium service type";
                public static string TIME_PERIOD = "time period";
                public static string CURRENT_DATE = "current date";
            }
        }

        /// <summary>
        /// Unlike the rest of this class these values are const, so changing one requires
        /// rebuilding every assembly that reads it.
        /// </summary>
        public static class FacebookAppEvents
        {
            public const string SubscriptionPurchased = "subscription_purchased";
            public const string UserTrialStart = "user_trial_start";
            public const string UserRegisters = "user_registers";
            public const string USD = "USD";
        }
    }
}
