// Stands in for Plugin.SecureStorage (values in a file under the device's data folder), Plugin.DeviceInfo (this TV box's
// details; its id is made once and kept in the data folder) and Plugin.StoreReview (records each review request).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Plugin.DeviceInfo.Abstractions;
using Plugin.SecureStorage.Abstractions;
using Plugin.StoreReview.Abstractions;
using FileSystem = Xamarin.Essentials.FileSystem;
using KeyValueFile = Xamarin.Essentials.KeyValueFile;

namespace Plugin.SecureStorage.Abstractions
{
    public interface ISecureStorage
    {
        string GetValue(string key, string defaultValue = null);
        bool SetValue(string key, string value);
    }
}

namespace Plugin.SecureStorage
{
    public static class CrossSecureStorage
    {
        /// <summary>
        /// Keeps values unencrypted in a plain JSON file, where the real plugin stores them in the
        /// platform's protected storage such as the Android KeyStore.
        /// </summary>
        public static ISecureStorage Current { get; } = new FileSecureStorage();

        sealed class FileSecureStorage : ISecureStorage
        {
            readonly KeyValueFile _store = new KeyValueFile("securestorage.json");

            public string GetValue(string key, string defaultValue = null) => _store.Get(key) ?? defaultValue;

            public bool SetValue(string key, string value)
            {
                _store.Set(key, value);
                return true;
            }
        }
    }
}

namespace Plugin.DeviceInfo.Abstractions
{
    public enum Platform { Unknown, iOS, Android, WindowsPhone, Windows, WindowsTablet, WindowsPhoneRT, Tizen, macOS, tvOS, watchOS }

    public enum Idiom { Unknown, Phone, Tablet, Desktop, TV, Watch, Car }

    public interface IDeviceInfo
    {
        string Id { get; }
        string Model { get; }
        string Manufacturer { get; }
        string DeviceName { get; }
        string Version { get; }
        Version VersionNumber { get; }
        string AppVersion { get; }
        string AppBuild { get; }
        Platform Platform { get; }
        Idiom Idiom { get; }
    }
}

namespace Plugin.DeviceInfo
{
    public static class CrossDeviceInfo
    {
        public static IDeviceInfo Current { get; } = new TvDeviceInfo();

        // Model and name may be set by the device program before the app starts.
        public sealed class TvDeviceInfo : IDeviceInfo
        {
            /// <summary>
            /// A random 16-hex-digit value made on first read and kept in the data folder, rather
            /// than an id supplied by the platform.
            /// </summary>
            public string Id
            {
                get
                {
                    var path = Path.Combine(FileSystem.AppDataDirectory, "device-id");
                    lock (this)
                    {
                        if (!File.Exists(path))
                            File.WriteAllText(path, Guid.NewGuid().ToString("N").Substring(0, 16));
                        return File.ReadAllText(path).Trim();
                    }
                }
            }

            public string Model { get; set; } = "AFTMM";
            public string Manufacturer { get; set; } = "Amazon";
            public string DeviceName { get; set; } = "Fire TV Stick";
            public string Version => VersionNumber.ToString(2);
            public Version VersionNumber { get; set; } = new Version(9, 0);
            public string AppVersion => (Assembly.GetEntryAssembly()?.GetName().Version ?? new Version(1, 0)).ToString(2);
            public string AppBuild => (Assembly.GetEntryAssembly()?.GetName().Version ?? new Version(1, 0)).Build.ToString();
            public Platform Platform => Platform.Android;
            public Idiom Idiom => Idiom.TV;
        }
    }
}

namespace Plugin.StoreReview.Abstractions
{
    public interface IStoreReview
    {
        void RequestReview();
    }
}

namespace Plugin.StoreReview
{
    public static class CrossStoreReview
    {
        public static IStoreReview Current { get; } = new RecordingStoreReview();

        public static readonly List<DateTime> Requests = new List<DateTime>();

        sealed class RecordingStoreReview : IStoreReview
        {
            /// <summary>
            /// Only records the time; the real plugin opens the store's review flow.
            /// </summary>
            public void RequestReview()
            {
                lock (Requests)
                    Requests.Add(DateTime.UtcNow);
            }
        }
    }
}
