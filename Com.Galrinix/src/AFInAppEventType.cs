/*
 * Declares string constants that name in-app events, mirroring the static fields of the Java class
 * com/galrinix/AFInAppEventType. As in the parameter-name type, each value is a C# const that is
 * compiled into the calling code, so using one makes no JNI call. Register ties each constant to
 * its Java field, and DoNotGenerateAcw stops a Java wrapper from being generated. The string is
 * what identifies an event, not the member name. SpentCredit, for example, holds
 * "af_spent_credits". OrderId here holds "af_order_id", the same string as the OrderId parameter
 * name.
 */
using Android.Runtime;

namespace Com.Galrinix
{

    // Metadata.xml XPath class reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventType']"
    [global::Android.Runtime.Register("com/galrinix/AFInAppEventType", DoNotGenerateAcw = true)]
    public abstract class AFInAppEventType : global::Java.Lang.Object
    {
        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventType']/field[@name='ACHIEVEMENT_UNLOCKED']"
        [global::Android.Runtime.Register("ACHIEVEMENT_UNLOCKED")]
        public const string AchievementUnlocked = "af_achievement_unlocked";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventType']/field[@name='ADD_PAYMENT_INFO']"
        [global::Android.Runtime.Register("ADD_PAYMENT_INFO")]
        public const string AddPaymentInfo = "af_add_payment_info";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventType']/field[@name='ADD_TO_CART']"
        [global::Android.Runtime.Register("ADD_TO_CART")]
        public const string AddToCart = "af_add_to_cart";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventType']/field[@name='ADD_TO_WISH_LIST']"
        [global::Android.Runtime.Register("ADD_TO_WISH_LIST")]
        public const string AddToWishList = "af_add_to_wishlist";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventType']/field[@name='AD_CLICK']"
        [global::Android.Runtime.Register("AD_CLICK")]
        public const string AdClick = "af_ad_click";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventType']/field[@name='AD_VIEW']"
        [global::Android.Runtime.Register("AD_VIEW")]
        public const string AdView = "af_ad_view";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventType']/field[@name='COMPLETE_REGISTRATION']"
        [global::Android.Runtime.Register("COMPLETE_REGISTRATION")]
        public const string CompleteRegistration = "af_complete_registration";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventType']/field[@name='CONTENT_VIEW']"
        [global::Android.Runtime.Register("CONTENT_VIEW")]
        public const string ContentView = "af_content_view";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventType']/field[@name='CUSTOMER_SEGMENT']"
        [global::Android.Runtime.Register("CUSTOMER_SEGMENT")]
        public const string CustomerSegment = "af_customer_segment";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventType']/field[@name='INITIATED_CHECKOUT']"
        [global::Android.Runtime.Register("INITIATED_CHECKOUT")]
        public const string InitiatedCheckout = "af_initiated_checkout";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventType']/field[@name='INVITE']"
        [global::Android.Runtime.Register("INVITE")]
        public const string Invite = "af_invite";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventType']/field[@name='LEVEL_ACHIEVED']"
        [global::Android.Runtime.Register("LEVEL_ACHIEVED")]
        public const string LevelAchieved = "af_level_achieved";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventType']/field[@name='LIST_VIEW']"
        [global::Android.Runtime.Register("LIST_VIEW")]
        public const string ListView = "af_list_view";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventType']/field[@name='LOCATION_CHANGED']"
        [global::Android.Runtime.Register("LOCATION_CHANGED")]
        public const string LocationChanged = "af_location_changed";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventType']/field[@name='LOCATION_COORDINATES']"
        [global::Android.Runtime.Register("LOCATION_COORDINATES")]
        public const string LocationCoordinates = "af_location_coordinates";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventType']/field[@name='LOGIN']"
        [global::Android.Runtime.Register("LOGIN")]
        public const string Login = "af_login";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventType']/field[@name='OPENED_FROM_PUSH_NOTIFICATION']"
        [global::Android.Runtime.Register("OPENED_FROM_PUSH_NOTIFICATION")]
        public const string OpenedFromPushNotification = "af_opened_from_push_notification";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventType']/field[@name='ORDER_ID']"
        [global::Android.Runtime.Register("ORDER_ID")]
        public const string OrderId = "af_order_id";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventType']/field[@name='PURCHASE']"
        [global::Android.Runtime.Register("PURCHASE")]
        public const string Purchase = "af_purchase";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventType']/field[@name='RATE']"
        [global::Android.Runtime.Register("RATE")]
        public const string Rate = "af_rate";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventType']/field[@name='RE_ENGAGE']"
        [global::Android.Runtime.Register("RE_ENGAGE")]
        public const string ReEngage = "af_re_engage";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventType']/field[@name='SEARCH']"
        [global::Android.Runtime.Register("SEARCH")]
        public const string Search = "af_search";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventType']/field[@name='SHARE']"
        [global::Android.Runtime.Register("SHARE")]
        public const string Share = "af_share";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventType']/field[@name='SPENT_CREDIT']"
        [global::Android.Runtime.Register("SPENT_CREDIT")]
        public const string SpentCredit = "af_spent_credits";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventType']/field[@name='START_TRIAL']"
        [global::Android.Runtime.Register("START_TRIAL")]
        public const string StartTrial = "af_start_trial";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventType']/field[@name='SUBSCRIBE']"
        [global::Android.Runtime.Register("SUBSCRIBE")]
        public const string Subscribe = "af_subscribe";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventType']/field[@name='TRAVEL_BOOKING']"
        [global::Android.Runtime.Register("TRAVEL_BOOKING")]
        public const string TravelBooking = "af_travel_booking";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventType']/field[@name='TUTORIAL_COMPLETION']"
        [global::Android.Runtime.Register("TUTORIAL_COMPLETION")]
        public const string TutorialCompletion = "af_tutorial_completion";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventType']/field[@name='UPDATE']"
        [global::Android.Runtime.Register("UPDATE")]
        public const string Update = "af_update";

        /// <summary>
        /// Together with the abstract modifier, this internal constructor blocks instantiation and
        /// subclassing from other assemblies. Only the obsolete subclass in this assembly derives
        /// from it.
        /// </summary>
        internal AFInAppEventType()
        {
        }
    }

    // Metadata.xml XPath class reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventTypeConsts']"
    [global::Android.Runtime.Register("com/galrinix/AFInAppEventType", DoNotGenerateAcw = true)]
    [global::System.Obsolete("Use the 'AFInAppEventType' type. This type will be removed in a future release.", true)]
    public abstract class AFInAppEventTypeConsts : global::Com.Galrinix.AFInAppEventType
    {
        /// <summary>
        /// The private constructor blocks instances and further subclasses. Obsolete with error set
        /// to true makes every use of this type fail to compile. It registers the same Java class
        /// as AFInAppEventType and inherits all of its constants.
        /// </summary>
        private AFInAppEventTypeConsts()
        {
        }
    }
}
