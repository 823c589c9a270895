/*
 * Applies the device's current culture on iOS and Android through the registered localize service
 * and returns that culture. Any other platform, a null container or a missing service returns null
 * and leaves the culture unchanged, so callers must handle null.
 */
using System.Globalization;
using Unity;
using CyleRia.Core.BusinessLogic.Services;
using Xamarin.Essentials;
using CyleRia.Core.Services;

namespace CyleRia.Core.Helpers
{
    public class LocalizationHelper
    {
        public static CultureInfo SetupLocalization()
        {
            if (DeviceInfo.Platform == DevicePlatform.iOS || DeviceInfo.Platform == DevicePlatform.Android)
            {
                var ls = IOContainer.Container?.Resolve(typeof(ILocalizeService)) as ILocalizeService;

                if (ls != null)
                {
                    var locale = ls.GetCurrentCultureInfo();
                    ls.SetLocale(locale); // set the Thread for locale-aware methods
                    LogHelper.Debug($"Localication: {locale}");

                    return locale;
                }

                return null;
            }
            else
            {
                return null;
            }
        }
    }
}
