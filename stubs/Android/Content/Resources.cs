// Stands in for Android.Content.Res (Resources, ColorStateList): resolves the app's generated Resource class
// and the values XML (strings, colours) embedded beside its layouts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content.Res
{
    public partial class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new Resources();
        static Type resourceClass;
        static Dictionary<(string kind, string name), int> ids = new Dictionary<(string, string), int>();
        static Dictionary<int, (string kind, string name)> names = new Dictionary<int, (string, string)>();
        static Dictionary<string, string> strings, colors;
        static int nextGeneratedId = 0x7f990000;
        static readonly object gate = new object();

        public static Resources System => Instance;
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        // The app's Resource class (set by the device program); its assembly holds the layout and values XML.
        public static Type ResourceClass
        {
            get => resourceClass;
            set
            {
                lock (gate)
                {
                    resourceClass = value; strings = colors = null;
                    ids = new Dictionary<(string, string), int>(); names = new Dictionary<int, (string, string)>();
                    foreach (var nested in value?.GetNestedTypes() ?? Type.EmptyTypes)
                        foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                        {
                            var kind = nested.Name.ToLowerInvariant();
                            var id = (int)f.GetValue(null);
                            ids[(kind, f.Name)] = id;
                            names.TryAdd(id, (kind, f.Name));
                        }
                }
            }
        }

        public static Assembly ResourceAssembly => resourceClass?.Assembly;

        // Resource id of a name ("id", "x"); ids that the Resource class lacks get a generated one (as aapt would).
        public static int IdOf(string kind, string name, bool create = false)
        {
            lock (gate)
            {
                if (ids.TryGetValue((kind, name), out var id)) return id;
                if (!create) return 0;
                id = nextGeneratedId++;
                ids[(kind, name)] = id; names[id] = (kind, name);
                return id;
            }
        }

        public static string NameOf(int id) { lock (gate) return names.TryGetValue(id, out var n) ? n.name : null; }
        public static string KindOf(int id) { lock (gate) return names.TryGetValue(id, out var n) ? n.kind : null; }

        // "@string/x", "@+id/x", "@color/x" ... -> (kind, name), else null.
        public static (string kind, string name)? ParseReference(string value)
        {
            if (value == null || !value.StartsWith("@") || !value.Contains('/')) return null;
            var kind = value.Substring(1, value.IndexOf('/') - 1).TrimStart('+');
            if (kind.StartsWith("android:")) kind = kind.Substring(8);
            return (kind, value.Substring(value.IndexOf('/') + 1));
        }

        public static Stream OpenXml(string logicalName) => ResourceAssembly?.GetManifestResourceStream(logicalName);

        static void LoadValues()
        {
            if (strings != null) return;
            var s = new Dictionary<string, string>();
            var c = new Dictionary<string, string>();
            foreach (var res in ResourceAssembly?.GetManifestResourceNames() ?? Array.Empty<string>())
            {
                var n = res.Replace('\\', '/');
                if (!(n.StartsWith("values/") || n.Contains("values.") || n.Contains("/values/")) || !n.EndsWith(".xml")) continue;
                using var stream = ResourceAssembly.GetManifestResourceStream(res);
                foreach (var e in XDocument.Load(stream).Root.Elements())
                {
                    var name = (string)e.Attribute("name");
                    if (name == null) continue;
                    if (e.Name.LocalName == "string") s[name] = Unescape(e.Value);
                    else if (e.Name.LocalName == "color") c[name] = e.Value.Trim();
                }
            }
            strings = s; colors = c;
        }

        static string Unescape(string v) => v.Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n");

        public string GetString(int id)
        {
            lock (gate) LoadValues();
            var name = NameOf(id);
            if (name != null && strings.TryGetValue(name, out var v)) return v;
            throw new NotFoundException("String resource ID #0x" + id.ToString("x"));
        }

        public string GetString(string name) { lock (gate) LoadValues(); return strings.TryGetValue(name, out var v) ? v : null; }

        public int GetColor(int id) => ResolveColor(NameOf(id)) ?? throw new NotFoundException("Color resource ID #0x" + id.ToString("x"));
        public int GetColor(int id, Theme theme) => GetColor(id);

        public int? ResolveColor(string name, int depth = 0)
        {
            lock (gate) LoadValues();
            if (name == null || depth > 8 || !colors.TryGetValue(name, out var v)) return null;
            var r = ParseReference(v);
            return r != null ? ResolveColor(r.Value.name, depth + 1) : Color.ParseColor(v);
        }

        public Drawable GetDrawable(int id) => new Drawable("@drawable/" + (NameOf(id) ?? id.ToString()));

        public int GetIdentifier(string name, string defType, string defPackage) => IdOf(defType, name);
        public string GetResourceEntryName(int id) => NameOf(id) ?? throw new NotFoundException("Unknown resource ID #0x" + id.ToString("x"));
        public string GetResourceName(int id) => Android.App.Application.PackageNameValue + ":" + KindOf(id) + "/" + GetResourceEntryName(id);

        public partial class Theme : Java.Lang.Object { }

        public partial class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException(string message) : base(message) { }
        }
    }

    public partial class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(int[][] states, int[] colors) { States = states; Colors = colors; }
        internal ColorStateList(string description, int color) : this(new[] { new int[0] }, new[] { color }) { Description = description; }
        public int[][] States { get; }
        public int[] Colors { get; }
        public string Description { get; }
        public int DefaultColor => Colors.Length > 0 ? Colors[Colors.Length - 1] : 0;

        // The colour for a set of view states (first matching row, as Android picks).
        public int GetColorForState(int[] stateSet, int defaultColor)
        {
            for (int i = 0; i < States.Length; i++)
                if (States[i].All(s => s > 0 ? stateSet.Contains(s) : !stateSet.Contains(-s))) return Colors[i];
            return defaultColor;
        }
    }
}
