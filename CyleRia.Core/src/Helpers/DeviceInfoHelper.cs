/*
 * Reports device and app details for logging and API use, read from Xamarin.Essentials and the
 * device-info plugin. Most members are computed on each read, but AppVersion is a field set once
 * when the class is first used.
 */
using Plugin.DeviceInfo;
using Xamarin.Essentials;

namespace CyleRia.Core.Helpers
{
    public static class DeviceInfoHelper
    {
        public static string DeviceType => Xamarin.Essentials.DeviceInfo.Platform.ToString();

        public static string OsVersion => CrossDeviceInfo.Current.Version;

        /// <summary>
        /// The trailing semicolon is part of the value, for example "Maker Model;".
        /// </summary>
        public static string DeviceInfo => $"{CrossDeviceInfo.Current.Manufacturer} {CrossDeviceInfo.Current.Model};";

        public static string AppVersion = CrossDeviceInfo.Current.AppVersion;

        public static string DeviceId
        {
            get
            {
                // On Android the plugin id is returned on every read. Other platforms store the
                // first id in Settings.DeviceId and return that stored value afterwards, refilling
                // it only when it is blank.
                if (Xamarin.Essentials.DeviceInfo.Platform == DevicePlatform.Android)
                {
                    return CrossDeviceInfo.Current.Id;
                }


                var deviceId = Settings.DeviceId;

                if (string.IsNullOrWhiteSpace(deviceId))
                {
                    deviceId = CrossDeviceInfo.Current.Id;
                    Settings.DeviceId = deviceId;
                }

                return deviceId;
            }
        }

        public static void LogDeviceInfo()
        {
            LogHelper.Debug($"App Build: {CrossDeviceInfo.Current.AppBuild}");
            LogHelper.Debug($"App Versions: {CrossDeviceInfo.Current.AppVersion}");
            LogHelper.Debug($"Device Name: {CrossDeviceInfo.Current.DeviceName}");
            LogHelper.Debug($"Idiom: {CrossDeviceInfo.Current.Idiom}");
            LogHelper.Debug($"Platform: {CrossDeviceInfo.Current.Platform}");
            LogHelper.Debug($"Version OS: {CrossDeviceInfo.Current.Version}");
            LogHelper.Debug($"Version Number OS: {CrossDeviceInfo.Current.VersionNumber}");
        }
    }
}
