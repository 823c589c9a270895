// Stands in for Android.Util (Log to stderr, DisplayMetrics, IAttributeSet), Android.Net.Uri, Android.Webkit.URLUtil
// and Android.Resource.Attribute.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Util
{
    // The device log: "I/TAG: message" lines on stderr (stdout is the screen).
    public static partial class Log
    {
        static readonly object gate = new object();
        static int Write(char level, string tag, string msg)
        {
            lock (gate) Console.Error.WriteLine($"{level}/{tag}: {msg}");
            // This always returns 0, whereas Android's Log returns the number of bytes written.
            return 0;
        }
        public static int V(string tag, string msg) => Write('V', tag, msg);
        public static int D(string tag, string msg) => Write('D', tag, msg);
        public static int I(string tag, string msg) => Write('I', tag, msg);
        public static int W(string tag, string msg) => Write('W', tag, msg);
        public static int E(string tag, string msg) => Write('E', tag, msg);
        public static int Wtf(string tag, string msg) => Write('F', tag, msg);
        public static int Debug(string tag, string msg) => D(tag, msg);
        public static int Info(string tag, string msg) => I(tag, msg);
        public static int Warn(string tag, string msg) => W(tag, msg);
        public static int Error(string tag, string msg) => E(tag, msg);
    }

    public partial class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// These are fixed metrics for a 1920×1080 screen at density 2; Android fills them from the
        /// actual display.
        /// </summary>
        public float Density { get; set; } = 2f;
        public int DensityDpi { get; set; } = 320;
        public int WidthPixels { get; set; } = 1920;
        public int HeightPixels { get; set; } = 1080;
        public float ScaledDensity { get; set; } = 2f;
    }

    public partial interface IAttributeSet
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string namespaceUri, string name);
    }

    // The attributes of one layout element, keyed by local name (what the inflater passes to view constructors).
    public partial class XmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        readonly List<KeyValuePair<string, string>> items;
        public XmlAttributeSet(IEnumerable<KeyValuePair<string, string>> items) { this.items = items.ToList(); }
        public int AttributeCount => items.Count;
        public string GetAttributeName(int index) => items[index].Key;
        public string GetAttributeValue(int index) => items[index].Value;
        /// <summary>
        /// The namespace is ignored and the first attribute with that local name wins, so a
        /// prefixed and an unprefixed attribute of the same name cannot be told apart, unlike
        /// Android, which matches the namespace as well.
        /// </summary>
        public string GetAttributeValue(string namespaceUri, string name) => items.FirstOrDefault(i => i.Key == name).Value;
    }
}

namespace Android.Net
{
    public abstract partial class Uri : Java.Lang.Object
    {
        public static Uri Parse(string uriString) => new StringUri(uriString);
        public abstract string Scheme { get; }
        public abstract string Path { get; }
        public abstract string LastPathSegment { get; }
        sealed class StringUri : Uri
        {
            readonly string text;
            readonly System.Uri parsed;
            public StringUri(string text) { this.text = text; System.Uri.TryCreate(text, UriKind.Absolute, out parsed); }
            public override string Scheme => parsed?.Scheme;
            public override string Path => parsed?.AbsolutePath ?? text;
            public override string LastPathSegment => Path?.TrimEnd('/').Split('/').LastOrDefault();
            public override string ToString() => text;
        }
    }
}

namespace Android.Webkit
{
    public static partial class URLUtil
    {
        public static bool IsHttpUrl(string url) => url != null && url.Length > 6 && url.StartsWith("http://", StringComparison.OrdinalIgnoreCase);
        public static bool IsHttpsUrl(string url) => url != null && url.Length > 7 && url.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
    }
}

namespace Android
{
    // The framework's own resources (android.R), as far as the app names them.
    public static partial class Resource
    {
        public static partial class Attribute
        {
            public const int StateEnabled = 16842910;
            public const int StateFocused = 16842908;
            public const int StatePressed = 16842919;
            public const int StateSelected = 16842913;
            public const int StateChecked = 16842912;
        }
        public static partial class Id
        {
            public const int Content = 16908290;
        }
    }
}
