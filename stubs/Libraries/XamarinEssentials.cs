// Stands in for Xamarin.Essentials: FileSystem (the device's data folder), Preferences (a file there), MainThread (posts to
// the main thread's SynchronizationContext captured by Platform.Init), Connectivity (switched by the device program),
// DeviceInfo, Permissions and Platform.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        /// <summary>
        /// Reads DEVICE_DATA_DIR, falling back to a folder under the temp path, and creates it on
        /// each read, whereas Xamarin.Essentials returns the app's private files folder.
        /// </summary>
        public static string AppDataDirectory =>
            Directory.CreateDirectory(Environment.GetEnvironmentVariable("DEVICE_DATA_DIR") is { Length: > 0 } dir
                ? dir : Path.Combine(Path.GetTempPath(), "cyleria-device")).FullName;
    }

    // A string map kept in a JSON file under the device's data folder (read again when that folder changes).
    sealed class KeyValueFile
    {
        readonly string _name;
        string _loadedFrom;
        Dictionary<string, string> _values;

        public KeyValueFile(string name) => _name = name;

        Dictionary<string, string> Values(string path)
        {
            if (_loadedFrom != path)
            {
                _values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
                _loadedFrom = path;
            }
            return _values;
        }

        public string Get(string key)
        {
            lock (this)
                return Values(Path.Combine(FileSystem.AppDataDirectory, _name)).TryGetValue(key, out var value) ? value : null;
        }

        public void Set(string key, string value)
        {
            lock (this)
            {
                var path = Path.Combine(FileSystem.AppDataDirectory, _name);
                var values = Values(path);
                if (value == null) values.Remove(key); else values[key] = value;
                File.WriteAllText(path, JsonSerializer.Serialize(values));
            }
        }
    }

    public static class Preferences
    {
        /// <summary>
        /// Values live as text in a JSON file under the data folder and are parsed back per type,
        /// where Xamarin.Essentials uses the platform's preferences store (SharedPreferences on
        /// Android).
        /// </summary>
        static readonly KeyValueFile Store = new KeyValueFile("preferences.json");

        public static string Get(string key, string defaultValue) => Store.Get(key) ?? defaultValue;
        public static bool Get(string key, bool defaultValue) => bool.TryParse(Store.Get(key), out var v) ? v : defaultValue;
        public static int Get(string key, int defaultValue) => int.TryParse(Store.Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : defaultValue;
        public static long Get(string key, long defaultValue) => long.TryParse(Store.Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : defaultValue;

        public static void Set(string key, string value) => Store.Set(key, value);
        public static void Set(string key, bool value) => Store.Set(key, value.ToString());
        public static void Set(string key, int value) => Store.Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void Set(string key, long value) => Store.Set(key, value.ToString(CultureInfo.InvariantCulture));
    }

    public static partial class Platform
    {
        internal static SynchronizationContext MainContext;

        // The app calls Init on its main thread; from then on MainThread posts there.
        static void CaptureMainThread() => MainContext = SynchronizationContext.Current;
    }

    public static class MainThread
    {
        /// <summary>
        /// Before Platform.Init captures a context, or if the capturing thread had none, every
        /// thread counts as main, so BeginInvokeOnMainThread runs the action inline on the caller;
        /// Xamarin.Essentials checks the real main looper instead.
        /// </summary>
        public static bool IsMainThread => Platform.MainContext == null || SynchronizationContext.Current == Platform.MainContext;

        public static void BeginInvokeOnMainThread(Action action)
        {
            if (IsMainThread) action();
            else Platform.MainContext.Post(_ => action(), null);
        }

        public static Task InvokeOnMainThreadAsync(Action action) => InvokeOnMainThreadAsync(() => { action(); return true; });

        public static Task<T> InvokeOnMainThreadAsync<T>(Func<T> func)
        {
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            BeginInvokeOnMainThread(() =>
            {
                try { done.SetResult(func()); }
                catch (Exception e) { done.SetException(e); }
            });
            return done.Task;
        }
    }

    public enum NetworkAccess
    {
        Unknown = 0,
        None = 1,
        Local = 2,
        ConstrainedInternet = 3,
        Internet = 4
    }

    public enum ConnectionProfile
    {
        Unknown = 0,
        Bluetooth = 1,
        Cellular = 2,
        Ethernet = 3,
        WiFi = 4
    }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access, IEnumerable<ConnectionProfile> connectionProfiles)
        {
            NetworkAccess = access;
            ConnectionProfiles = connectionProfiles;
        }

        public NetworkAccess NetworkAccess { get; }
        public IEnumerable<ConnectionProfile> ConnectionProfiles { get; }
    }

    public static class Connectivity
    {
        /// <summary>
        /// Starts at Internet over WiFi and changes only through SetNetworkAccess; it never follows
        /// the real network as Xamarin.Essentials does.
        /// </summary>
        public static NetworkAccess NetworkAccess { get; private set; } = NetworkAccess.Internet;

        public static IEnumerable<ConnectionProfile> ConnectionProfiles =>
            NetworkAccess == NetworkAccess.None ? Enumerable.Empty<ConnectionProfile>() : new[] { ConnectionProfile.WiFi };

        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

        // Stand-in only: the device program (and tests) switch the network with it.
        public static void SetNetworkAccess(NetworkAccess access)
        {
            if (access == NetworkAccess) return;
            NetworkAccess = access;
            ConnectivityChanged?.Invoke(null, new ConnectivityChangedEventArgs(access, ConnectionProfiles.ToList()));
        }
    }

    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        readonly string _name;

        DevicePlatform(string name) => _name = name;

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        public bool Equals(DevicePlatform other) => _name == other._name;
        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);
        public override int GetHashCode() => _name?.GetHashCode() ?? 0;
        public override string ToString() => _name ?? string.Empty;
        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);
        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }

    public readonly struct DeviceIdiom : IEquatable<DeviceIdiom>
    {
        readonly string _name;

        DeviceIdiom(string name) => _name = name;

        public static DeviceIdiom Tablet { get; } = new DeviceIdiom("Tablet");
        public static DeviceIdiom TV { get; } = new DeviceIdiom("TV");

        public bool Equals(DeviceIdiom other) => _name == other._name;
        public override bool Equals(object obj) => obj is DeviceIdiom other && Equals(other);
        public override int GetHashCode() => _name?.GetHashCode() ?? 0;
        public override string ToString() => _name ?? string.Empty;
        public static bool operator ==(DeviceIdiom left, DeviceIdiom right) => left.Equals(right);
        public static bool operator !=(DeviceIdiom left, DeviceIdiom right) => !left.Equals(right);
    }

    // The device is an Android TV box.
    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Android;
        public static DeviceIdiom Idiom => DeviceIdiom.TV;
    }

    public enum PermissionStatus
    {
        Unknown = 0,
        Denied = 1,
        Disabled = 2,
        Granted = 3,
        Restricted = 4
    }

    public static class Permissions
    {
        static readonly HashSet<Type> Granted = new HashSet<Type>();

        public abstract class BasePermission
        {
        }

        public class StorageWrite : BasePermission
        {
        }

        public static Task<PermissionStatus> CheckStatusAsync<T>() where T : BasePermission
        {
            lock (Granted)
                return Task.FromResult(Granted.Contains(typeof(T)) ? PermissionStatus.Granted : PermissionStatus.Denied);
        }

        // The user answers the permission prompt with "allow".
        public static Task<PermissionStatus> RequestAsync<T>() where T : BasePermission
        {
            SetGranted<T>(true);
            return CheckStatusAsync<T>();
        }

        internal static void SetGranted<T>(bool granted) where T : BasePermission
        {
            lock (Granted)
                if (granted) Granted.Add(typeof(T)); else Granted.Remove(typeof(T));
        }
    }
}
