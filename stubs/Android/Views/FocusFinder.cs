// Stands in for Android's FocusFinder: where the D-pad moves focus. Without geometry, lists and grids step by
// position (a grid by its span count), and elsewhere focus moves to the next (Down/Right) or previous (Up/Left)
// focusable view in layout order.
using System.Collections.Generic;
using System.Linq;
using AndroidX.Leanback.Widget;
using AndroidX.RecyclerView.Widget;

namespace Android.Views
{
    public static partial class FocusFinder
    {
        public static View FindNext(View root, View focused, FocusSearchDirection dir)
        {
            for (View v = focused; v.Parent is View p; v = p)
            {
                if (!(p is RecyclerView rv) || !(rv.GetLayoutManager() is LinearLayoutManager lm)) continue;
                int pos = rv.GetChildAdapterPosition(v), count = rv.ViewHolders.Count;
                if (pos < 0) continue;
                int span = lm is GridLayoutManager g ? g.SpanCount : 1;
                bool vertical = lm.Orientation == RecyclerView.Vertical;
                bool main = vertical ? dir == FocusSearchDirection.Down || dir == FocusSearchDirection.Up
                                     : dir == FocusSearchDirection.Left || dir == FocusSearchDirection.Right;
                bool forward = dir == FocusSearchDirection.Down || dir == FocusSearchDirection.Right || dir == FocusSearchDirection.Forward;
                int step = main ? span : span > 1 ? 1 : 0;
                if (step != 0)
                {
                    int target = pos + (forward ? step : -step);
                    bool sameLine = main || target / span == pos / span;
                    if (target >= 0 && target < count && sameLine)
                    {
                        var item = rv.FindViewHolderForAdapterPosition(target)?.ItemView;
                        var t = item == null ? null : FirstFocusable(item);
                        if (t != null) return t;
                    }
                    // In Android, RecyclerView itself calls OnFocusSearchFailed after the focus
                    // search finds nothing; this stub calls it from the finder, and only once
                    // stepping by adapter position fails to find a target.
                    var failed = lm.OnFocusSearchFailed(focused, (int)dir, rv.recycler, rv.state);
                    if (failed != null) return failed;
                    if (main && rv is BaseGridView) return focused;
                }
                return InOrder(root, focused, forward, rv);
            }
            return InOrder(root, focused, dir == FocusSearchDirection.Down || dir == FocusSearchDirection.Right || dir == FocusSearchDirection.Forward, null);
        }

        static View InOrder(View root, View focused, bool forward, View leaving)
        {
            var all = Candidates(root).ToList();
            int i = all.IndexOf(focused);
            if (i < 0) return all.FirstOrDefault();
            for (i += forward ? 1 : -1; i >= 0 && i < all.Count; i += forward ? 1 : -1)
            {
                var c = all[i];
                if (leaving != null && IsInside(c, leaving)) continue;
                for (var p = c.Parent as View; p != null; p = p.Parent as View)
                    if (p is BaseGridView grid && !IsInside(focused, grid))
                    {
                        var sel = grid.FindViewHolderForAdapterPosition(grid.SelectedPosition)?.ItemView;
                        var t = sel == null ? null : FirstFocusable(sel);
                        if (t != null) return t;
                        break;
                    }
                return c;
            }
            return null;
        }

        static bool IsInside(View v, View ancestor)
        {
            for (; v != null; v = v.Parent as View) if (v == ancestor) return true;
            return false;
        }

        internal static View FirstFocusable(View v) => Candidates(v).FirstOrDefault(c => c.CanTakeFocus);

        // Views that can take focus, in layout order (hidden subtrees and blocked groups' children left out).
        static IEnumerable<View> Candidates(View v)
        {
            if (v.Visibility != ViewStates.Visible) yield break;
            if (v.Focusable && v.Enabled) yield return v;
            if (v is ViewGroup g && g.DescendantFocusability != DescendantFocusability.BlockDescendants)
                foreach (var c in g.Children.ToList()) foreach (var x in Candidates(c)) yield return x;
        }
    }
}
