// Stands in for Android.Content (Context, ContextWrapper, Intent, ActivityFlags) and Android.Content.PM (PackageManager).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;

namespace Android.Content
{
    public abstract partial class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string LayoutInflaterService = "layout_inflater";
        public const string ConnectivityService = "connectivity";

        protected Context() { }
        protected Context(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        // The device's data folder.
        public static string DeviceDataDir
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("DEVICE_DATA_DIR");
                return string.IsNullOrEmpty(dir) ? Path.Combine(Path.GetTempPath(), "cyleria-device") : dir;
            }
        }

        public virtual Context ApplicationContext => Application.Context;
        public virtual string PackageName => Application.PackageNameValue;
        public virtual PackageManager PackageManager => PackageManager.Instance;
        public virtual Resources Resources => Resources.Instance;
        public virtual Looper MainLooper => Looper.MainLooper;
        public virtual Java.IO.File FilesDir => Dir("files");
        public virtual Java.IO.File CacheDir => Dir("cache");
        static Java.IO.File Dir(string name) { var f = new Java.IO.File(Path.Combine(DeviceDataDir, name)); f.Mkdirs(); return f; }

        public string GetString(int resId) => Resources.GetString(resId);
        public string GetString(int resId, params object[] formatArgs) => string.Format(Resources.GetString(resId), formatArgs);

        public virtual Java.Lang.Object GetSystemService(string name) => name switch
        {
            InputMethodService => Android.Views.InputMethods.InputMethodManager.Instance,
            LayoutInflaterService => Android.Views.LayoutInflater.From(this),
            _ => null
        };

        // Starts the activity the intent names; the launch runs on the main looper, as Android's does.
        public virtual void StartActivity(Intent intent) => ActivityTracker.Launch(intent, this);
        public virtual void StartActivity(Type type) => StartActivity(new Intent(this, type));
    }

    public partial class ContextWrapper : Context
    {
        protected ContextWrapper() { }
        public ContextWrapper(Context baseContext) { BaseContext = baseContext; }
        protected ContextWrapper(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Context BaseContext { get; }
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 0x4000000,
        ClearTask = 0x8000,
        NewTask = 0x10000000,
        SingleTop = 0x20000000,
        NoHistory = 0x40000000,
        ReorderToFront = 0x20000,
    }

    public partial class Intent : Java.Lang.Object
    {
        public Intent() { }
        public Intent(Context packageContext, Type type) { Component = type; }
        public Intent(string action) { Action = action; }
        public Intent(Intent other) { Component = other.Component; Action = other.Action; Flags = other.Flags; Extras = new Bundle(other.Extras); }

        public Type Component { get; set; }
        public string Action { get; set; }
        public ActivityFlags Flags { get; set; }
        public Bundle Extras { get; private set; } = new Bundle();

        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetClass(Context packageContext, Type type) { Component = type; return this; }
        public Intent PutExtra(string name, string value) { Extras.PutString(name, value); return this; }
        public Intent PutExtra(string name, int value) { Extras.PutInt(name, value); return this; }
        public Intent PutExtra(string name, long value) { Extras.PutLong(name, value); return this; }
        public Intent PutExtra(string name, bool value) { Extras.PutBoolean(name, value); return this; }
        public Intent PutExtra(string name, Bundle value) { Extras.PutBundle(name, value); return this; }
        public Intent PutExtras(Bundle extras) { Extras.PutAll(extras); return this; }
        public bool HasExtra(string name) => Extras.ContainsKey(name);
        public string GetStringExtra(string name) => Extras.GetString(name);
        public int GetIntExtra(string name, int defaultValue) => Extras.GetInt(name, defaultValue);
        public long GetLongExtra(string name, long defaultValue) => Extras.GetLong(name, defaultValue);
        public bool GetBooleanExtra(string name, bool defaultValue) => Extras.GetBoolean(name, defaultValue);
        public Bundle GetBundleExtra(string name) => Extras.GetBundle(name);
        public void RemoveExtra(string name) => Extras.Remove(name);
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, Sensor = 4 }
    [Flags] public enum PackageInfoFlags { None = 0 }

    public partial class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
        public long LongVersionCode { get; set; }
    }

    // The package manager of a Fire TV device with the app installed: package, versionCode and versionName are those
    // that the app's AndroidManifest.xml (embedded in the app assembly) declares.
    public partial class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();
        static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        static XElement manifest;

        static XElement Manifest
        {
            get
            {
                if (manifest != null) return manifest;
                using var stream = Resources.OpenXml("AndroidManifest.xml");
                return manifest = stream == null ? null : XDocument.Load(stream).Root;
            }
        }

        internal static string ManifestPackage => (string)Manifest?.Attribute("package");
        public static string VersionName => (string)Manifest?.Attribute(AndroidNs + "versionName");
        public static long VersionCode => (long?)Manifest?.Attribute(AndroidNs + "versionCode") ?? 0;

        // What this device reports as present: a Fire TV (leanback, no touch screen).
        public static readonly HashSet<string> Features = new HashSet<string>
        {
            "amazon.hardware.fire_tv", "android.software.leanback", "android.software.leanback_only", "android.hardware.type.television",
        };

        public bool HasSystemFeature(string featureName) => Features.Contains(featureName);

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != Application.PackageNameValue) throw new NameNotFoundException(packageName);
            return new PackageInfo { PackageName = packageName, VersionName = VersionName, LongVersionCode = VersionCode };
        }

        public partial class NameNotFoundException : Java.Lang.Throwable
        {
            public NameNotFoundException(string name) : base(name) { }
        }
    }
}
