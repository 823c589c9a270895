/*
 * Keeps user and app state across launches: plain values go to Xamarin.Essentials Preferences, and
 * secrets go to Plugin.SecureStorage through the SecureSettings property. Keys are fixed strings
 * or property names, so renaming a property that uses nameof changes its key and loses the stored
 * value. DateTime values share one encoding through GetDateTime and SetDateTime. A few setters
 * also write a debug line through LogHelper.
 */
using System;
using Newtonsoft.Json;
using Plugin.SecureStorage;
using Plugin.SecureStorage.Abstractions;
using Xamarin.Essentials;
using CyleRia.Core.Models.Enums;



namespace CyleRia.Core.Helpers
{
    /// <summary>
    /// This is the Settings static class that can be used in your Core solution or in any
    /// of your client applications. All settings are laid out the same exact way with getters
    /// and setters. 
    /// </summary>
    public static class Settings
    {
        public static bool CanUseCellularForDownloading
        {
            get
            {
                return Preferences.Get(nameof(CanUseCellularForDownloading), defaultValue: false);
            }
            set
            {
                Preferences.Set(nameof(CanUseCellularForDownloading), value);
                LogHelper.Debug($"{nameof(CanUseCellularForDownloading)} {value}");
            }
        }

        public static bool StoreDateOnCd
        {
            get
            {
                return Preferences.Get(nameof(StoreDateOnCd), defaultValue: false);
            }
            set
            {
                Preferences.Set(nameof(StoreDateOnCd), value);
                LogHelper.Debug($"{nameof(StoreDateOnCd)} {value}");
            }
        }

        /// <summary>
        /// Stored as JSON text so that true, false and null all survive in a string preference.
        /// </summary>
        public static bool? IsNewToYoga
        {
            get
            {
                string val = Preferences.Get(nameof(IsNewToYoga), defaultValue: string.Empty);
                return JsonConvert.DeserializeObject<bool?>(val);
            }
            set
            {
                Preferences.Set(nameof(IsNewToYoga), JsonConvert.SerializeObject(value));
                LogHelper.Debug($"{nameof(IsNewToYoga)} {value}");
            }
        }

        public static string Username
        {
            get
            {
                return Preferences.Get("Username", null);
            }
            set
            {
                Preferences.Set("Username", value);
            }
        }

        /// <summary>
        /// An in-memory copy that the getter prefers over secure storage while it holds
        /// non-whitespace text.
        /// </summary>
        static string _password = null;
        public static string Password
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_password) == false)
                {
                    return _password;
                }
                return SecureSettings.GetValue("Password", null);
            }
            // The value is always cached, but it is persisted only when LoginAutomatically is
            // true; otherwise the stored copy is overwritten with an empty string.
            // LoginAutomatically therefore has to be set before Password.
            set
            {
                _password = value;
                if (LoginAutomatically)
                {
                    SecureSettings.SetValue("Password", value);
                }
                else
                {
                    SecureSettings.SetValue("Password", string.Empty);
                }
            }
        }

        public static AccessStateEnum AccessState
        {
            get
            {
                var val = Preferences.Get("AccessState", AccessStateEnum.Unknown.ToString());
                // Stored as the enum name, with Unknown as the default; Enum.Parse throws for a
                // stored name that no longer exists in AccessStateEnum.
                return (AccessStateEnum)Enum.Parse(typeof(AccessStateEnum), val);
            }
            set
            {
                Preferences.Set("AccessState", value.ToString());
            }
        }

        public static int DaysRemaining
        {
            get
            {
                return Preferences.Get("DaysRemaining", 0);
            }
            set
            {
                Preferences.Set("DaysRemaining", value);
            }
        }

        public static string DeviceId
        {
            get
            {
                return SecureSettings.GetValue("DeviceId", null);
            }
            set
            {
                SecureSettings.SetValue("DeviceId", value);
            }
        }

        /// <summary>
        /// Clears the subscription token and expiry, with the expiry going through SetDateTime like
        /// any other date.
        /// </summary>
        public static void NewUserReset()
        {
            SubscriptionToken = string.Empty;
            SubscriptionExpirationDate = DateTime.MinValue;
        }


        public static DateTime LastTimeRequestedReview
        {
            get
            {
                return GetDateTime("LastTimeRequestedReview");
            }
            set
            {
                SetDateTime("LastTimeRequestedReview", value);
            }
        }

        public static int LastRequestedReviewType
        {
            get
            {
                return Preferences.Get("LastRequestedReviewType", 0);
            }
            set
            {
                Preferences.Set("LastRequestedReviewType", value);
            }
        }

        public static int RequestedReviewNumber
        {
            get
            {
                return Preferences.Get("RequestedReviewNumber", 0);
            }
            set
            {
                Preferences.Set("RequestedReviewNumber", value);
            }
        }

        public static int NumPlayedClasses
        {
            get
            {
                return Preferences.Get("NumPlayedClasses", 0);
            }
            set
            {
                Preferences.Set("NumPlayedClasses", value);
            }
        }

        public static bool UserHasSelectedReview
        {
            get
            {
                return Preferences.Get("UserHasSelectedReview", false);
            }
            set
            {
                Preferences.Set("UserHasSelectedReview", value);
            }
        }

        public static bool ShouldShowFilterHint
        {
            get
            {
                return Preferences.Get(nameof(ShouldShowFilterHint), defaultValue: true);
            }
            set
            {
                Preferences.Set(nameof(ShouldShowFilterHint), value);
                LogHelper.Debug($"{nameof(ShouldShowFilterHint)} {value}");
            }
        }

        public static string PrivateAccessToken
        {
            get
            {
                return SecureSettings.GetValue("PrivateAccessToken", null);
            }
            set
            {
                SecureSettings.SetValue("PrivateAccessToken", value);
            }
        }

        public static string SubscriptionToken
        {
            get
            {
                return SecureSettings.GetValue("SubscriptionToken", null);
            }
            set
            {
                SecureSettings.SetValue("SubscriptionToken", value);
            }
        }

        public static DateTime TokenExpirationDate
        {
            get
            {
                return GetDateTime("TokenExpirationDate");
            }
            set
            {
                SetDateTime("TokenExpirationDate", value);
            }
        }

        public static DateTime SubscriptionExpirationDate
        {
            get
            {
                return GetDateTime("SubscriptionExpirationDate");
            }
            set
            {
                SetDateTime("SubscriptionExpirationDate", value);
            }
        }

        public static bool LoginAutomatically
        {
            get
            {
                return Preferences.Get("LoginAutomatically", false);
            }
            set
            {
                Preferences.Set("LoginAutomatically", value);
            }
        }

        public static string PurchasingUsername
        {
            get
            {
                return Preferences.Get("PurchasingUsername", string.Empty);
            }
            set
            {
                Preferences.Set("PurchasingUsername", value);
            }
        }

        public static string PurchasingProductId
        {
            get
            {
                return Preferences.Get("PurchasingProductId", string.Empty);
            }
            set
            {
                Preferences.Set("PurchasingProductId", value);
            }
        }

        /// <summary>
        /// A negative value is a negated UTC tick count written by SetDateTime, for example -T
        /// reads back as T ticks in UTC. Zero, the default for an unset key, gives
        /// DateTime.MinValue with Unspecified kind.
        /// </summary>
        static DateTime GetDateTime(string name)
        {
            long val = Preferences.Get(name, 0L);

            return val < 0
                ? new DateTime(-val, DateTimeKind.Utc)
                : new DateTime(val);
        }

        /// <summary>
        /// Converts to UTC and stores the negated ticks, so the negative sign tells GetDateTime to
        /// restore DateTimeKind.Utc.
        /// </summary>
        static void SetDateTime(string name, DateTime value)
        {
            Preferences.Set(name, -value.ToUniversalTime().Ticks);
        }

        /// <summary>
        /// Resolved on every access, so all secure values go through the plugin's current platform
        /// implementation.
        /// </summary>
        static ISecureStorage SecureSettings
        {
            get
            {
                return CrossSecureStorage.Current;
            }
        }
    }
}
