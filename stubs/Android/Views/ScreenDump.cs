// The device's screen as text (what a tester sees on the TV): the top activity's visible view tree, open dialogs,
// toasts still on screen and whatever ExtraScreenText adds; plus the remote control's way into the top window.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content.Res;
using Android.OS;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Com.Google.Android.Exoplayer2;
using Com.Google.Android.Exoplayer2.UI;

namespace Android.Views
{
    public static partial class ScreenDump
    {
        // Set by the device program: text of other on-screen layers (e.g. the dialogs library's alerts and loading).
        public static Func<string> ExtraScreenText;

        public static string Render()
        {
            string text = null;
            Looper.MainLooper.Invoke(() => text = RenderOnMain());
            return text;
        }

        static string RenderOnMain()
        {
            var sb = new StringBuilder();
            var a = ActivityTracker.Current;
            if (a == null) sb.AppendLine("(no activity)");
            else
            {
                sb.AppendLine($"== {a.GetType().Name} ==");
                foreach (var c in a.Window.Children) Append(sb, c, 1);
            }
            foreach (var d in OpenDialogs(a))
            {
                sb.AppendLine("== dialog" + (d.Title == null ? "" : " \"" + d.Title + "\"") + " ==");
                foreach (var c in d.Window.Children) Append(sb, c, 1);
            }
            foreach (var t in Toast.Visible) sb.AppendLine($"== toast \"{t}\" ==");
            var extra = ExtraScreenText?.Invoke();
            if (!string.IsNullOrWhiteSpace(extra)) sb.AppendLine(extra.TrimEnd());
            return sb.ToString();
        }

        static IEnumerable<Dialog> OpenDialogs(Activity top) => Dialog.Showing.Where(d => !(d.Context is Activity o) || o == top);

        // The window that takes input: the newest open dialog of the top activity, else the activity.
        public static DecorView TopWindow
        {
            get
            {
                var a = ActivityTracker.Current;
                return OpenDialogs(a).LastOrDefault()?.Window ?? a?.Window;
            }
        }

        public static string IdName(View v) => v.Id > 0 && Resources.KindOf(v.Id) == "id" ? Resources.NameOf(v.Id) : null;

        static void Append(StringBuilder sb, View v, int depth)
        {
            if (v.Visibility != ViewStates.Visible) return;
            var line = Describe(v);
            if (line != null) sb.Append(' ', depth * 2).AppendLine(line);
            int inner = line != null ? depth + 1 : depth;
            if (v is RecyclerView rv)
            {
                for (int i = 0; i < rv.ViewHolders.Count; i++)
                {
                    var item = rv.ViewHolders[i].ItemView;
                    if (item.Visibility != ViewStates.Visible || item.Parent != rv) continue;
                    sb.Append(' ', inner * 2).AppendLine($"[{i}]" + (item.HasFocus ? " *" : ""));
                    Append(sb, item, inner + 1);
                }
            }
            else if (v is ViewGroup g) foreach (var c in g.Children.ToList()) Append(sb, c, inner);
        }

        // One line per view worth showing: those with an id, text, an image or focus; lists and players always.
        static string Describe(View v)
        {
            var id = IdName(v);
            var parts = new List<string>();
            if (v is TextView t)
            {
                if (!string.IsNullOrEmpty(t.Text)) parts.Add(Quote(t.IsPassword ? new string('•', t.Text.Length) : t.Text));
                if (!string.IsNullOrEmpty(t.Hint) && string.IsNullOrEmpty(t.Text)) parts.Add("hint=" + Quote(t.Hint));
                if (!string.IsNullOrEmpty(t.Error)) parts.Add("error=" + Quote(t.Error));
                if (t.TextColors?.Description != null) parts.Add("color=" + t.TextColors.Description);
            }
            if (v is CompoundButton cb) parts.Add(cb.Checked ? "[x]" : "[ ]");
            if (v is ImageView iv && iv.ImageAddress != null) parts.Add("image=" + iv.ImageAddress);
            if (v is PlayerView pv) parts.Add("player=" + ((pv.Player as SimpleExoPlayer)?.Describe() ?? "none") + (pv.IsControllerVisible ? " controls" : ""));
            if (v is RecyclerView rv) parts.Add($"items={rv.ViewHolders.Count}");
            if (v.IsFocused) parts.Add("*focused*");
            if (!v.Enabled) parts.Add("disabled");
            if (v.Selected) parts.Add("selected");
            if (id == null && parts.Count == 0) return null;
            return v.GetType().Name + (id == null ? "" : " #" + id) + (parts.Count == 0 ? "" : " " + string.Join(" ", parts));
        }

        static string Quote(string s) => "\"" + s.Replace("\n", "\\n") + "\"";

        // Visible views of the top window with this id name, in layout order.
        public static List<View> FindById(string idName)
            => Visible(TopWindow).Where(v => IdName(v) == idName).ToList();

        // Visible views whose text is exactly this (else that contain it); the one the user reaches from the focus comes
        // first (sharing the deepest ancestor with the focused view: the page the user is on), then layout order.
        public static List<View> FindByText(string text)
        {
            var all = Visible(TopWindow).OfType<TextView>().ToList();
            var exact = all.Where(t => t.Text == text).Cast<View>().ToList();
            var found = exact.Count > 0 ? exact : all.Where(t => t.Text?.Contains(text) == true).Cast<View>().ToList();
            var focusPath = Ancestry(TopWindow?.FindFocus()).ToList();
            return found.OrderByDescending(v => Ancestry(v).Count(focusPath.Contains)).ToList();
        }

        static IEnumerable<View> Ancestry(View v)
        {
            for (; v != null; v = v.Parent as View) yield return v;
        }

        static IEnumerable<View> Visible(View v)
        {
            if (v == null || v.Visibility != ViewStates.Visible) yield break;
            yield return v;
            if (v is ViewGroup g) foreach (var c in g.Children.ToList()) foreach (var x in Visible(c)) yield return x;
        }
    }
}

namespace Android.App
{
    public static partial class ActivityTracker
    {
        // A remote-control key press (down, then up) into the top window; unhandled D-pad keys move focus.
        public static void InjectKey(Views.Keycode code)
        {
            foreach (var action in new[] { Views.KeyEventActions.Down, Views.KeyEventActions.Up })
            {
                var e = new Views.KeyEvent(action, code);
                var window = Views.ScreenDump.TopWindow;
                if (window == null) return;
                if (window.Owner is Dialog d) d.DispatchKeyEvent(e);
                else if (window.Owner is Activity a && !a.DispatchKeyEvent(e)) window.MoveFocus(e);
            }
        }
    }
}
