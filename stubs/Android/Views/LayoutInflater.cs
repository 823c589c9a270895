// Stands in for Android.Views.LayoutInflater: reads the app's layout XML (embedded as "layout/<name>.xml" in the
// assembly of Resources.ResourceClass), creates each element's view (Android short names, AndroidX/Leanback/Material
// names, the app's own controls by class name), applies the common attributes and raises ViewInflated.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    public partial class LayoutInflater : Java.Lang.Object
    {
        const string ToolsNs = "http://schemas.android.com/tools";
        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
        static List<Type> viewTypes;

        // Every view the inflater creates, with its element's attributes keyed by local name.
        public static event Action<View, IReadOnlyDictionary<string, string>> ViewInflated;

        LayoutInflater(Context context) { Context = context; }
        public static LayoutInflater From(Context context) => new LayoutInflater(context);
        public Context Context { get; }

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var name = Resources.KindOf(resource) == "layout" ? Resources.NameOf(resource) : null;
            using var stream = name == null ? null : Resources.OpenXml("layout/" + name + ".xml");
            if (stream == null) throw new Resources.NotFoundException("Resource ID #0x" + resource.ToString("x") + (name == null ? "" : " (layout/" + name + ".xml)"));
            var top = XDocument.Load(stream, LoadOptions.SetLineInfo).Root;
            if (top.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot) throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                InflateChildren(top, root, name);
                return root;
            }
            var view = CreateViewFromElement(top, root, name);
            if (root != null && attachToRoot) { root.AddView(view); return root; }
            return view;
        }

        void InflateChildren(XElement parentElement, ViewGroup parent, string layout)
        {
            foreach (var e in parentElement.Elements())
            {
                switch (e.Name.LocalName)
                {
                    case "requestFocus":
                        var target = parent;
                        Looper.MainLooper.Post(() => target.RequestFocus());
                        break;
                    case "include":
                        var included = Resources.ParseReference(Attr(e, "layout"));
                        // An included layout whose root is merge throws here, because attachToRoot
                        // is false, while Android adds the merge's children to the parent.
                        var v = Inflate(Resources.IdOf("layout", included?.name), parent, false);
                        // Only the include's id and visibility override the included root here;
                        // Android also applies the include's layout_ attributes.
                        var overrides = Attributes(e).Where(a => a.Key == "id" || a.Key == "visibility").ToList();
                        Apply(v, overrides);
                        parent.AddView(v);
                        break;
                    default:
                        if (parent == null) throw new InflateException(Where(e, layout) + "child element without a ViewGroup parent");
                        parent.AddView(CreateViewFromElement(e, parent, layout));
                        break;
                }
            }
        }

        View CreateViewFromElement(XElement e, ViewGroup parent, string layout)
        {
            var attrs = Attributes(e);
            var className = e.Name.LocalName == "view" ? Attr(e, "class") : e.Name.LocalName;
            View view;
            try
            {
                var type = ResolveType(className);
                // An unknown class is logged and inflated as a FrameLayout (when it has children)
                // or a plain View here, while Android throws an InflateException.
                if (type == null)
                {
                    Log.W("LayoutInflater", Where(e, layout) + "unknown view class " + className + ", inflated as a plain container");
                    view = e.HasElements ? new FrameLayout(Context) : new View(Context);
                }
                else view = Construct(type, attrs);
                Apply(view, attrs);
            }
            catch (Exception ex) when (!(ex is InflateException))
            {
                throw new InflateException(Where(e, layout) + "Error inflating class " + className + ": " + ex.Message, ex);
            }
            var dict = attrs.GroupBy(a => a.Key).ToDictionary(g => g.Key, g => g.Key == "text" || g.Key == "hint" ? ResolveText(g.First().Value) : g.First().Value);
            ViewInflated?.Invoke(view, dict);
            if (view is ViewGroup g2) InflateChildren(e, g2, layout);
            else if (e.HasElements && e.Elements().Any(c => c.Name.LocalName != "requestFocus")) throw new InflateException(Where(e, layout) + className + " cannot have children");
            else InflateChildren(e, null, layout);
            return view;
        }

        static string Where(XElement e, string layout) => $"layout/{layout}.xml line #{((IXmlLineInfo)e).LineNumber}: ";

        static string Attr(XElement e, string local) => e.Attributes().FirstOrDefault(a => a.Name.LocalName == local && a.Name.NamespaceName != ToolsNs)?.Value;

        /// <summary>
        /// Attributes of every namespace but tools are keyed by local name alone in this stub, so
        /// android: and app: attributes with the same name are not told apart as they are on
        /// Android.
        /// </summary>
        static List<KeyValuePair<string, string>> Attributes(XElement e) => e.Attributes()
            .Where(a => !a.IsNamespaceDeclaration && a.Name.NamespaceName != ToolsNs)
            .Select(a => new KeyValuePair<string, string>(a.Name.LocalName, a.Value)).ToList();

        View Construct(Type type, List<KeyValuePair<string, string>> attrs)
        {
            var withAttrs = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            if (withAttrs != null) return (View)Invoke(withAttrs, Context, new XmlAttributeSet(attrs));
            // A class with only a (Context) constructor is still created here, while Android needs
            // the (Context, AttributeSet) constructor and fails inflation without it.
            var plain = type.GetConstructor(new[] { typeof(Context) }) ?? throw new InflateException("no (Context, IAttributeSet) constructor on " + type.FullName);
            return (View)Invoke(plain, Context);
        }

        static object Invoke(ConstructorInfo c, params object[] args)
        {
            try { return c.Invoke(args); }
            catch (TargetInvocationException t) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(t.InnerException).Throw(); throw; }
        }

        // A layout element's class: a short Android name, or a full (Java or .NET) class name of any loaded assembly.
        public static Type ResolveType(string name)
        {
            lock (typeCache)
            {
                if (typeCache.TryGetValue(name, out var cached)) return cached;
                var t = Find(name);
                if (t == null) { viewTypes = null; t = Find(name); }
                return typeCache[name] = t;
            }
        }

        static Type Find(string name)
        {
            viewTypes ??= AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                .SelectMany(a => { try { return a.GetExportedTypes(); } catch { return Type.EmptyTypes; } })
                .Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition).ToList();
            if (!name.Contains('.'))
                return viewTypes.FirstOrDefault(t => t.FullName == "Android.Widget." + name || t.FullName == "Android.Views." + name || t.FullName == "Android.Webkit." + name)
                    ?? viewTypes.FirstOrDefault(t => t.Name == name);
            var stripped = name.StartsWith("com.") ? name.Substring(4) : name;
            return viewTypes.FirstOrDefault(t => string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase))
                ?? viewTypes.FirstOrDefault(t => string.Equals(t.FullName, stripped, StringComparison.OrdinalIgnoreCase));
        }

        // "@string/x" -> the string; other values as written.
        public string ResolveText(string value)
        {
            var r = Resources.ParseReference(value);
            if (r?.kind != "string") return value;
            // A missing string is logged and the raw reference text is used, while Android's
            // Resources.getString throws Resources.NotFoundException.
            return Context.Resources.GetString(r.Value.name) ?? LogMissing(value);
        }

        static string LogMissing(string value) { Log.W("LayoutInflater", "missing resource " + value); return value; }

        static bool? Bool(string v) => v == "true" ? true : v == "false" ? false : (bool?)null;

        void Apply(View view, IEnumerable<KeyValuePair<string, string>> attrs)
        {
            foreach (var (key, value) in attrs)
            {
                var r = Resources.ParseReference(value);
                switch (key)
                {
                    case "id" when r != null && r.Value.kind == "id": view.Id = Resources.IdOf("id", r.Value.name, true); break;
                    case "text" when view is TextView t: t.Text = ResolveText(value); break;
                    case "hint" when view is TextView t: t.Hint = ResolveText(value); break;
                    case "visibility": view.Visibility = value == "gone" ? ViewStates.Gone : value == "invisible" ? ViewStates.Invisible : ViewStates.Visible; break;
                    case "enabled" when Bool(value) != null: view.Enabled = Bool(value).Value; break;
                    case "focusable" when Bool(value) != null: view.Focusable = Bool(value).Value; break;
                    case "focusableInTouchMode" when Bool(value) != null: view.FocusableInTouchMode = Bool(value).Value; break;
                    case "clickable" when Bool(value) != null: view.Clickable = Bool(value).Value; break;
                    case "checked" when view is CompoundButton c && Bool(value) != null: c.Checked = Bool(value).Value; break;
                    case "tag": view.Tag = value; break;
                    // Only whether the value names a password type is kept here; Android's other
                    // input types have no effect in this stub.
                    case "inputType" when view is TextView t: t.IsPassword = value.Contains("Password"); break;
                    case "imeOptions" when view is TextView t && Enum.TryParse<Android.Views.InputMethods.ImeAction>(value.Replace("action", ""), true, out var ime): t.ImeOptions = ime; break;
                    case "contentDescription": view.ContentDescription = ResolveText(value); break;
                    case "orientation" when view is LinearLayout l: l.Orientation = value == "vertical" ? LinearLayout.Vertical : LinearLayout.Horizontal; break;
                    case "descendantFocusability" when view is ViewGroup g:
                        g.DescendantFocusability = value == "blocksDescendants" ? DescendantFocusability.BlockDescendants
                            : value == "afterDescendants" ? DescendantFocusability.AfterDescendants : DescendantFocusability.BeforeDescendants;
                        break;
                    case "background":
                        var color = ColorOf(value);
                        if (color != null) view.SetBackgroundColor(new Color(color.Value));
                        else if (r != null) view.SetBackgroundResource(Resources.IdOf(r.Value.kind, r.Value.name, true));
                        break;
                    case "src" or "srcCompat" when view is ImageView i && r != null: i.SetImageResource(Resources.IdOf(r.Value.kind, r.Value.name, true)); break;
                    case "textColor" when view is TextView t && ColorOf(value) is int c: t.SetTextColor(new Color(c)); break;
                }
            }
        }

        int? ColorOf(string value)
        {
            if (value == null) return null;
            if (value.StartsWith("#")) return Color.ParseColor(value);
            var r = Resources.ParseReference(value);
            return r?.kind == "color" ? Context.Resources.ResolveColor(r.Value.name) : null;
        }
    }

    public partial class InflateException : Java.Lang.RuntimeException
    {
        public InflateException(string message) : base(message) { }
        public InflateException(string message, Exception inner) : base(message) { Inner = inner; }
        public Exception Inner { get; }
        public override string ToString() => base.ToString() + (Inner == null ? "" : "\n---> " + Inner);
    }
}
