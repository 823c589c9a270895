/*
 * Declares string constants that name the parameters attached to in-app events, bound to static
 * fields of the Java class com/galrinix/AFInAppEventParameterName. Each const value is compiled
 * into any C# code that uses it, so reading one never calls into Java. The Register attribute on
 * each constant records the Java field it mirrors. DoNotGenerateAcw tells the binding not to
 * generate a Java wrapper class, because the Java class already exists. The value that reaches
 * Java is the string, not the member name. For example, Latitude holds "af_lat" and Longtitude
 * holds "af_long".
 */
using Android.Runtime;

namespace Com.Galrinix
{

    // Metadata.xml XPath class reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']"
    [global::Android.Runtime.Register("com/galrinix/AFInAppEventParameterName", DoNotGenerateAcw = true)]
    public abstract class AFInAppEventParameterName : global::Java.Lang.Object
    {
        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='ACHIEVEMENT_ID']"
        [global::Android.Runtime.Register("ACHIEVEMENT_ID")]
        public const string AchievementId = "af_achievement_id";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='AD_REVENUE_AD_SIZE']"
        [global::Android.Runtime.Register("AD_REVENUE_AD_SIZE")]
        public const string AdRevenueAdSize = "af_adrev_ad_size";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='AD_REVENUE_AD_TYPE']"
        [global::Android.Runtime.Register("AD_REVENUE_AD_TYPE")]
        public const string AdRevenueAdType = "af_adrev_ad_type";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='AD_REVENUE_MEDIATED_NETWORK_NAME']"
        [global::Android.Runtime.Register("AD_REVENUE_MEDIATED_NETWORK_NAME")]
        public const string AdRevenueMediatedNetworkName = "af_adrev_mediated_network_name";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='AD_REVENUE_NETWORK_NAME']"
        [global::Android.Runtime.Register("AD_REVENUE_NETWORK_NAME")]
        public const string AdRevenueNetworkName = "af_adrev_network_name";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='AD_REVENUE_PLACEMENT_ID']"
        [global::Android.Runtime.Register("AD_REVENUE_PLACEMENT_ID")]
        public const string AdRevenuePlacementId = "af_adrev_placement_id";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='AF_CHANNEL']"
        [global::Android.Runtime.Register("AF_CHANNEL")]
        public const string AfChannel = "af_channel";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='CITY']"
        [global::Android.Runtime.Register("CITY")]
        public const string City = "af_city";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='CLASS']"
        [global::Android.Runtime.Register("CLASS")]
        public const string Class = "af_class";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='CONTENT']"
        [global::Android.Runtime.Register("CONTENT")]
        public const string Content = "af_content";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='CONTENT_ID']"
        [global::Android.Runtime.Register("CONTENT_ID")]
        public const string ContentId = "af_content_id";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='CONTENT_LIST']"
        [global::Android.Runtime.Register("CONTENT_LIST")]
        public const string ContentList = "af_content_list";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='CONTENT_TYPE']"
        [global::Android.Runtime.Register("CONTENT_TYPE")]
        public const string ContentType = "af_content_type";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='COUNTRY']"
        [global::Android.Runtime.Register("COUNTRY")]
        public const string Country = "af_country";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='COUPON_CODE']"
        [global::Android.Runtime.Register("COUPON_CODE")]
        public const string CouponCode = "af_coupon_code";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='CURRENCY']"
        [global::Android.Runtime.Register("CURRENCY")]
        public const string Currency = "af_currency";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='CUSTOMER_USER_ID']"
        [global::Android.Runtime.Register("CUSTOMER_USER_ID")]
        public const string CustomerUserId = "af_customer_user_id";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='DATE_A']"
        [global::Android.Runtime.Register("DATE_A")]
        public const string DateA = "af_date_a";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='DATE_B']"
        [global::Android.Runtime.Register("DATE_B")]
        public const string DateB = "af_date_b";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='DEEP_LINK']"
        [global::Android.Runtime.Register("DEEP_LINK")]
        public const string DeepLink = "af_deep_link";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='DEPARTING_ARRIVAL_DATE']"
        [global::Android.Runtime.Register("DEPARTING_ARRIVAL_DATE")]
        public const string DepartingArrivalDate = "af_departing_arrival_date";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='DEPARTING_DEPARTURE_DATE']"
        [global::Android.Runtime.Register("DEPARTING_DEPARTURE_DATE")]
        public const string DepartingDepartureDate = "af_departing_departure_date";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='DESCRIPTION']"
        [global::Android.Runtime.Register("DESCRIPTION")]
        public const string Description = "af_description";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='DESTINATION_A']"
        [global::Android.Runtime.Register("DESTINATION_A")]
        public const string DestinationA = "af_destination_a";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='DESTINATION_B']"
        [global::Android.Runtime.Register("DESTINATION_B")]
        public const string DestinationB = "af_destination_b";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='DESTINATION_LIST']"
        [global::Android.Runtime.Register("DESTINATION_LIST")]
        public const string DestinationList = "af_destination_list";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='EVENT_END']"
        [global::Android.Runtime.Register("EVENT_END")]
        public const string EventEnd = "af_event_end";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='EVENT_START']"
        [global::Android.Runtime.Register("EVENT_START")]
        public const string EventStart = "af_event_start";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='HOTEL_SCORE']"
        [global::Android.Runtime.Register("HOTEL_SCORE")]
        public const string HotelScore = "af_hotel_score";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='LATITUDE']"
        [global::Android.Runtime.Register("LATITUDE")]
        public const string Latitude = "af_lat";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='LEVEL']"
        [global::Android.Runtime.Register("LEVEL")]
        public const string Level = "af_level";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='LONGTITUDE']"
        [global::Android.Runtime.Register("LONGTITUDE")]
        public const string Longtitude = "af_long";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='MAX_RATING_VALUE']"
        [global::Android.Runtime.Register("MAX_RATING_VALUE")]
        public const string MaxRatingValue = "af_max_rating_value";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='NEW_VERSION']"
        [global::Android.Runtime.Register("NEW_VERSION")]
        public const string NewVersion = "af_new_version";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='NUM_ADULTS']"
        [global::Android.Runtime.Register("NUM_ADULTS")]
        public const string NumAdults = "af_num_adults";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='NUM_CHILDREN']"
        [global::Android.Runtime.Register("NUM_CHILDREN")]
        public const string NumChildren = "af_num_children";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='NUM_INFANTS']"
        [global::Android.Runtime.Register("NUM_INFANTS")]
        public const string NumInfants = "af_num_infants";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='OLD_VERSION']"
        [global::Android.Runtime.Register("OLD_VERSION")]
        public const string OldVersion = "af_old_version";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='ORDER_ID']"
        [global::Android.Runtime.Register("ORDER_ID")]
        public const string OrderId = "af_order_id";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='PARAM_1']"
        [global::Android.Runtime.Register("PARAM_1")]
        public const string Param1 = "af_param_1";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='PARAM_10']"
        [global::Android.Runtime.Register("PARAM_10")]
        public const string Param10 = "af_param_10";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='PARAM_2']"
        [global::Android.Runtime.Register("PARAM_2")]
        public const string Param2 = "af_param_2";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='PARAM_3']"
        [global::Android.Runtime.Register("PARAM_3")]
        public const string Param3 = "af_param_3";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='PARAM_4']"
        [global::Android.Runtime.Register("PARAM_4")]
        public const string Param4 = "af_param_4";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='PARAM_5']"
        [global::Android.Runtime.Register("PARAM_5")]
        public const string Param5 = "af_param_5";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='PARAM_6']"
        [global::Android.Runtime.Register("PARAM_6")]
        public const string Param6 = "af_param_6";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='PARAM_7']"
        [global::Android.Runtime.Register("PARAM_7")]
        public const string Param7 = "af_param_7";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='PARAM_8']"
        [global::Android.Runtime.Register("PARAM_8")]
        public const string Param8 = "af_param_8";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='PARAM_9']"
        [global::Android.Runtime.Register("PARAM_9")]
        public const string Param9 = "af_param_9";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='PAYMENT_INFO_AVAILIBLE']"
        [global::Android.Runtime.Register("PAYMENT_INFO_AVAILIBLE")]
        public const string PaymentInfoAvailible = "af_payment_info_available";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='PREFERRED_NEIGHBORHOODS']"
        [global::Android.Runtime.Register("PREFERRED_NEIGHBORHOODS")]
        public const string PreferredNeighborhoods = "af_preferred_neighborhoods";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='PREFERRED_NUM_STOPS']"
        [global::Android.Runtime.Register("PREFERRED_NUM_STOPS")]
        public const string PreferredNumStops = "af_preferred_num_stops";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='PREFERRED_PRICE_RANGE']"
        [global::Android.Runtime.Register("PREFERRED_PRICE_RANGE")]
        public const string PreferredPriceRange = "af_preferred_price_range";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='PREFERRED_STAR_RATINGS']"
        [global::Android.Runtime.Register("PREFERRED_STAR_RATINGS")]
        public const string PreferredStarRatings = "af_preferred_star_ratings";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='PRICE']"
        [global::Android.Runtime.Register("PRICE")]
        public const string Price = "af_price";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='PROJECTED_REVENUE']"
        [global::Android.Runtime.Register("PROJECTED_REVENUE")]
        public const string ProjectedRevenue = "af_projected_revenue";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='PURCHASE_CURRENCY']"
        [global::Android.Runtime.Register("PURCHASE_CURRENCY")]
        public const string PurchaseCurrency = "af_purchase_currency";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='QUANTITY']"
        [global::Android.Runtime.Register("QUANTITY")]
        public const string Quantity = "af_quantity";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='RATING_VALUE']"
        [global::Android.Runtime.Register("RATING_VALUE")]
        public const string RatingValue = "af_rating_value";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='RECEIPT_ID']"
        [global::Android.Runtime.Register("RECEIPT_ID")]
        public const string ReceiptId = "af_receipt_id";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='REGION']"
        [global::Android.Runtime.Register("REGION")]
        public const string Region = "af_region";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='REGSITRATION_METHOD']"
        [global::Android.Runtime.Register("REGSITRATION_METHOD")]
        public const string RegsitrationMethod = "af_registration_method";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='RETURNING_ARRIVAL_DATE']"
        [global::Android.Runtime.Register("RETURNING_ARRIVAL_DATE")]
        public const string ReturningArrivalDate = "af_returning_arrival_date";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='RETURNING_DEPARTURE_DATE']"
        [global::Android.Runtime.Register("RETURNING_DEPARTURE_DATE")]
        public const string ReturningDepartureDate = "af_returning_departure_date";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='REVENUE']"
        [global::Android.Runtime.Register("REVENUE")]
        public const string Revenue = "af_revenue";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='REVIEW_TEXT']"
        [global::Android.Runtime.Register("REVIEW_TEXT")]
        public const string ReviewText = "af_review_text";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='SCORE']"
        [global::Android.Runtime.Register("SCORE")]
        public const string Score = "af_score";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='SEARCH_STRING']"
        [global::Android.Runtime.Register("SEARCH_STRING")]
        public const string SearchString = "af_search_string";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='SUCCESS']"
        [global::Android.Runtime.Register("SUCCESS")]
        public const string Success = "af_success";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='SUGGESTED_DESTINATIONS']"
        [global::Android.Runtime.Register("SUGGESTED_DESTINATIONS")]
        public const string SuggestedDestinations = "af_suggested_destinations";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='SUGGESTED_HOTELS']"
        [global::Android.Runtime.Register("SUGGESTED_HOTELS")]
        public const string SuggestedHotels = "af_suggested_hotels";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='TRAVEL_END']"
        [global::Android.Runtime.Register("TRAVEL_END")]
        public const string TravelEnd = "af_travel_end";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='TRAVEL_START']"
        [global::Android.Runtime.Register("TRAVEL_START")]
        public const string TravelStart = "af_travel_start";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='TUTORIAL_ID']"
        [global::Android.Runtime.Register("TUTORIAL_ID")]
        public const string TutorialId = "af_tutorial_id";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='USER_SCORE']"
        [global::Android.Runtime.Register("USER_SCORE")]
        public const string UserScore = "af_user_score";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='VALIDATED']"
        [global::Android.Runtime.Register("VALIDATED")]
        public const string Validated = "af_validated";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterName']/field[@name='VIRTUAL_CURRENCY_NAME']"
        [global::Android.Runtime.Register("VIRTUAL_CURRENCY_NAME")]
        public const string VirtualCurrencyName = "af_virtual_currency_name";

        /// <summary>
        /// The class is abstract and this constructor is internal, so code outside this assembly
        /// can neither create nor subclass the type. The obsolete subclass below can still derive
        /// from it because it sits in the same assembly. The constants are the only usable members.
        /// </summary>
        internal AFInAppEventParameterName()
        {
        }
    }

    // Metadata.xml XPath class reference: path="/api/package[@name='com.galrinix']/class[@name='AFInAppEventParameterNameConsts']"
    [global::Android.Runtime.Register("com/galrinix/AFInAppEventParameterName", DoNotGenerateAcw = true)]
    [global::System.Obsolete("Use the 'AFInAppEventParameterName' type. This type will be removed in a future release.", true)]
    public abstract class AFInAppEventParameterNameConsts : global::Com.Galrinix.AFInAppEventParameterName
    {
        /// <summary>
        /// The private constructor stops anyone from creating or deriving from this type. The
        /// Obsolete attribute's second argument is true, so any reference to the type is a compile
        /// error rather than a warning. It registers the same Java class name as its base, so both
        /// C# types map to one Java class. Code that uses it must switch to
        /// AFInAppEventParameterName, whose constants are inherited here unchanged.
        /// </summary>
        private AFInAppEventParameterNameConsts()
        {
        }
    }
}
