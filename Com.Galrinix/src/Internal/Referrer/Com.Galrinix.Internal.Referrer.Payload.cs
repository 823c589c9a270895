/*
 * Mirrors the constant fields of the Java class com/galrinix/internal/referrer/Payload as C#
 * string constants, with each Register attribute naming the Java field it copies. By prefix, the
 * constants cover API version names, click and install timestamps, custom, extra and track-id
 * fields, RESPONSE_* status words, SOURCE_* names and TYPE values. PayloadConsts repeats the same
 * Java registration under an obsolete name that cannot be compiled against.
 */
using System;
using Android.Runtime;

namespace Com.Galrinix.Internal.Referrer {
    [global::Android.Runtime.Register ("com/galrinix/internal/referrer/Payload", DoNotGenerateAcw=true)]
    public abstract class Payload : global::Java.Lang.Object {

        /// <summary>
        /// Because each value is a const, it is copied into calling assemblies at compile time, so
        /// changing it here has no effect on callers until they are rebuilt.
        /// </summary>
        [global::Android.Runtime.Register ("API")]
        public const string Api = "api_ver";

        [global::Android.Runtime.Register ("API_NAME")]
        public const string ApiName = "api_ver_name";

        [global::Android.Runtime.Register ("CLICK_TS")]
        public const string ClickTs = "click_ts";

        [global::Android.Runtime.Register ("GOOGLE_CUSTOM")]
        public const string GoogleCustom = "google_custom";

        [global::Android.Runtime.Register ("HUAWEI_CUSTOM")]
        public const string HuaweiCustom = "huawei_custom";

        [global::Android.Runtime.Register ("HUAWEI_RFR_EX")]
        public const string HuaweiRfrEx = "referrer_ex";

        [global::Android.Runtime.Register ("HUAWEI_TRACK_ID")]
        public const string HuaweiTrackId = "track_id";

        [global::Android.Runtime.Register ("INSTALL_BEGIN_TS")]
        public const string InstallBeginTs = "install_begin_ts";

        [global::Android.Runtime.Register ("INSTALL_END_TS")]
        public const string InstallEndTs = "install_end_ts";

        [global::Android.Runtime.Register ("INSTANT")]
        public const string Instant = "instant";

        /// <summary>
        /// Response holds a lower-case word, while each RESPONSE_* constant below holds an
        /// upper-case word such as OK or TIMEOUT, so ordinary case-sensitive string equality tells
        /// them apart.
        /// </summary>
        [global::Android.Runtime.Register ("RESPONSE")]
        public const string Response = "response";

        [global::Android.Runtime.Register ("RESPONSE_DEVELOPER_ERROR")]
        public const string ResponseDeveloperError = "DEVELOPER_ERROR";

        [global::Android.Runtime.Register ("RESPONSE_FEATURE_NOT_SUPPORTED")]
        public const string ResponseFeatureNotSupported = "FEATURE_NOT_SUPPORTED";

        [global::Android.Runtime.Register ("RESPONSE_OK")]
        public const string ResponseOk = "OK";

        [global::Android.Runtime.Register ("RESPONSE_SERVICE_DISCONNECTED")]
        public const string ResponseServiceDisconnected = "SERVICE_DISCONNECTED";

        [global::Android.Runtime.Register ("RESPONSE_SERVICE_UNAVAILABLE")]
        public const string ResponseServiceUnavailable = "SERVICE_UNAVAILABLE";

        [global::Android.Runtime.Register ("RESPONSE_TIMEOUT")]
        public const string ResponseTimeout = "TIMEOUT";

        [global::Android.Runtime.Register ("RFR")]
        public const string Rfr = "referrer";

        [global::Android.Runtime.Register ("RFRS")]
        public const string Rfrs = "referrers";

        [global::Android.Runtime.Register ("SOURCE")]
        public const string Source = "source";

        [global::Android.Runtime.Register ("SOURCE_GOOGLE")]
        public const string SourceGoogle = "google";

        [global::Android.Runtime.Register ("SOURCE_HUAWEI")]
        public const string SourceHuawei = "huawei";

        [global::Android.Runtime.Register ("TYPE")]
        public const string Type = "type";

        [global::Android.Runtime.Register ("TYPE_STORE")]
        public const string TypeStore = "store";

        /// <summary>
        /// Internal, so no type outside this assembly can derive from Payload; callers use only its
        /// constants.
        /// </summary>
        internal Payload ()
        {
        }
    }

    /// <summary>
    /// Marked Obsolete with error set to true, so any reference to PayloadConsts fails to compile;
    /// its private constructor also blocks instances and subclasses, leaving Payload as the type to
    /// use.
    /// </summary>
    [global::Android.Runtime.Register ("com/galrinix/internal/referrer/Payload", DoNotGenerateAcw=true)]
    [global::System.Obsolete ("Use the 'Payload' type. This type will be removed in a future release.", error: true)]
    public abstract class PayloadConsts : global::Com.Galrinix.Internal.Referrer.Payload {

        private PayloadConsts ()
        {
        }
    }
}
