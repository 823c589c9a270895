// Stands in for Android.Views.View and ViewGroup: views that keep their state (id, visibility, enabled, focus,
// selection, background, children), raise click/key/focus events, and move focus as a TV's D-pad does.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public partial class View : Java.Lang.Object
    {
        ViewStates visibility;
        bool enabled = true, focused;
        bool? focusable;
        internal View windowFocus; // on a window's root: the focused view of the window

        public View(Context context) { Context = context; }
        public View(Context context, IAttributeSet attrs) : this(context) { }
        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context) { }
        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context) { }
        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; private set; }
        public virtual int Id { get; set; } = -1;
        public IViewParent Parent { get; internal set; }
        public Java.Lang.Object Tag { get; set; }
        public string ContentDescription { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public bool Clickable { get; set; }
        public bool LongClickable { get; set; }
        public bool FocusableInTouchMode { get; set; }
        public bool Selected { get; set; }
        public bool Activated { get; set; }
        public bool Pressed { get; set; }
        public bool KeepScreenOn { get; set; }
        public float Alpha { get; set; } = 1f;
        public TextAlignment TextAlignment { get; set; }
        public Drawable Background { get; set; }
        public int BackgroundResource { get; private set; }
        public virtual bool IsFocused => focused;
        public bool HasFocus => FindFocus() != null;
        // Focusable "auto" (Android 8+): a clickable view takes focus unless told otherwise.
        public bool Focusable { get => focusable ?? Clickable; set => focusable = value; }

        public ViewStates Visibility
        {
            get => visibility;
            set
            {
                var was = visibility;
                visibility = value;
                if (value != ViewStates.Visible && HasFocus) LoseFocusAndRefocus();
                else if (value == ViewStates.Visible && was != value) ViewGroup.FocusableViewAvailable(this);
            }
        }

        public bool Enabled
        {
            get => enabled;
            set { enabled = value; if (!value && IsFocused) LoseFocusAndRefocus(); }
        }

        public View RootView { get { View v = this; while (v.Parent is View p) v = p; return v; } }
        public bool IsAttachedToWindow => RootView is DecorView;
        public IBinder WindowToken => (RootView as DecorView)?.Token;

        // Visible, and every ancestor visible, in a window.
        public bool IsShown
        {
            get
            {
                for (View v = this; v != null; v = v.Parent as View) if (v.visibility != ViewStates.Visible) return false;
                return IsAttachedToWindow;
            }
        }

        public event EventHandler Click { add { clickHandlers += value; Clickable = true; } remove => clickHandlers -= value; }
        EventHandler clickHandlers;
        public event EventHandler<LongClickEventArgs> LongClick { add { longClickHandlers += value; LongClickable = true; } remove => longClickHandlers -= value; }
        EventHandler<LongClickEventArgs> longClickHandlers;
        public event EventHandler<ContextClickEventArgs> ContextClick;
        public event EventHandler<FocusChangeEventArgs> FocusChange;
        public event EventHandler<KeyEventArgs> KeyPress;

        public void SetBackgroundResource(int resid) { BackgroundResource = resid; Background = resid == 0 ? null : Context?.Resources.GetDrawable(resid) ?? new Drawable(); }
        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

        public View FindViewById(int id) => FindViewTraversal(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewTraversal(id);
        internal virtual View FindViewTraversal(int id) => id == Id ? this : null;
        public View FindViewWithTag(Java.Lang.Object tag) => Descendants().FirstOrDefault(v => Equals(v.Tag, tag));

        // This view and every view under it, in layout order.
        public virtual IEnumerable<View> Descendants() { yield return this; }

        public bool PerformClick()
        {
            if (clickHandlers == null) return false;
            clickHandlers(this, EventArgs.Empty);
            return true;
        }

        public bool CallOnClick() => PerformClick();

        public bool PerformLongClick()
        {
            if (longClickHandlers == null) return false;
            var e = new LongClickEventArgs(true);
            longClickHandlers(this, e);
            return e.Handled;
        }

        public bool Post(Action action) { Looper.MainLooper.Post(action); return true; }
        public bool PostDelayed(Action action, long delayMillis) { Looper.MainLooper.Post(action, delayMillis); return true; }
        /// <summary>
        /// Android schedules a redraw and a new layout pass here, but in this stub both calls do
        /// nothing.
        /// </summary>
        public virtual void Invalidate() { }
        public virtual void RequestLayout() { }

        // ---- focus ----

        public View FindFocus() => Descendants().FirstOrDefault(v => v.focused);

        internal bool CanTakeFocus => Focusable && enabled && visibility == ViewStates.Visible && !AncestorBlocksFocus();

        bool AncestorBlocksFocus()
        {
            for (var p = Parent as ViewGroup; p != null; p = p.Parent as ViewGroup)
                if (p.DescendantFocusability == DescendantFocusability.BlockDescendants || p.visibility != ViewStates.Visible) return true;
            return false;
        }

        public bool RequestFocus() => RequestFocus(FocusSearchDirection.Down);
        public bool RequestFocus(FocusSearchDirection direction) => RequestFocus(direction, null);

        public virtual bool RequestFocus(FocusSearchDirection direction, Rect previouslyFocusedRect)
        {
            if (!CanTakeFocus) return false;
            if (!focused) TakeFocus(direction);
            return true;
        }

        void TakeFocus(FocusSearchDirection direction)
        {
            var root = RootView;
            var old = root.windowFocus;
            if (old != null && old != this && old.focused && old.RootView == root)
            {
                old.focused = false;
                old.OnFocusChanged(false, direction, null);
            }
            focused = true;
            root.windowFocus = this;
            (Parent as ViewGroup)?.RequestChildFocus(this, this);
            if (focused) OnFocusChanged(true, direction, null);
        }

        public void ClearFocus()
        {
            if (!focused) return;
            focused = false;
            var root = RootView;
            if (root.windowFocus == this) root.windowFocus = null;
            OnFocusChanged(false, FocusSearchDirection.Down, null);
            // Android asks the root for a new focus inside clearFocus itself. This stub posts that
            // request to the main looper instead, so the window has no focused view until the
            // posted action runs, and the action gives up if something took focus in the meantime.
            if (root is DecorView) Looper.MainLooper.Post(() => { if (root.FindFocus() == null) root.RequestFocus(); });
        }

        // The focused view (this or under this) leaves; the window hands focus to its first focusable view, as a TV does.
        internal void LoseFocusAndRefocus() => FindFocus()?.ClearFocus();

        protected virtual void OnFocusChanged(bool gainFocus, [GeneratedEnum] FocusSearchDirection direction, Rect previouslyFocusedRect)
            => FocusChange?.Invoke(this, new FocusChangeEventArgs(gainFocus));

        public View FocusSearch(FocusSearchDirection direction) => FocusFinder.FindNext(RootView, this, direction);

        // ---- keys ----

        public virtual bool OnKeyPreIme([GeneratedEnum] Keycode keyCode, KeyEvent e) => false;

        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            if (KeyPress != null && enabled)
            {
                var args = new KeyEventArgs(true, e.KeyCode, e);
                KeyPress(this, args);
                if (args.Handled) return true;
            }
            return e.Action == KeyEventActions.Down ? OnKeyDown(e.KeyCode, e) : OnKeyUp(e.KeyCode, e);
        }

        /// <summary>
        /// Android's confirm keys also include Space and the numeric keypad's Enter. This stub
        /// treats only D-pad Center and Enter as confirm keys.
        /// </summary>
        static bool IsConfirm(Keycode k) => k == Keycode.DpadCenter || k == Keycode.Enter;

        /// <summary>
        /// Holding a confirm key never leads to a long click in this stub, unlike Android, where a
        /// held key performs one. Android also consumes a confirm key on a disabled clickable view
        /// and returns true, while this stub returns false.
        /// </summary>
        public virtual bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            if (!IsConfirm(keyCode) || !enabled || !(Clickable || LongClickable)) return false;
            Pressed = true;
            return true;
        }

        public virtual bool OnKeyUp([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            // The click fires on any confirm key-up, even when no matching key-down set Pressed
            // first.
            if (!IsConfirm(keyCode) || !enabled || !(Clickable || LongClickable)) return false;
            Pressed = false;
            PerformClick();
            return true;
        }

        // ---- nested types ----

        public partial class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; }
        }

        public partial class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }

        public partial class ContextClickEventArgs : EventArgs
        {
            public bool Handled { get; set; } = true;
        }

        public partial class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; }
            public bool Handled { get; set; }
            public Keycode KeyCode { get; }
            public KeyEvent Event { get; }
        }
    }

    public partial class ViewGroup : View, IViewParent
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public DescendantFocusability DescendantFocusability { get; set; } = DescendantFocusability.BeforeDescendants;
        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
        public int IndexOfChild(View child) => children.IndexOf(child);
        public View FocusedChild => children.FirstOrDefault(c => c.HasFocus);

        public void AddView(View child) => AddView(child, -1);
        public void AddView(View child, LayoutParams layoutParams) { child.LayoutParameters = layoutParams; AddView(child, -1); }
        public void AddView(View child, int index, LayoutParams layoutParams) { child.LayoutParameters = layoutParams; AddView(child, index); }
        public void AddView(View child, int width, int height) { child.LayoutParameters = new LayoutParams(width, height); AddView(child, -1); }

        public virtual void AddView(View child, int index)
        {
            if (child.Parent != null) throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            // Android adds the child at the end only for a negative index and throws
            // IndexOutOfBoundsException for an index past the child count. This stub clamps that
            // index to the end instead.
            if (index < 0 || index > children.Count) index = children.Count;
            children.Insert(index, child);
            child.Parent = this;
            FocusableViewAvailable(child);
        }

        // A TV is never in touch mode: while its window has no focused view, a focusable view that appears takes focus.
        internal static void FocusableViewAvailable(View v)
        {
            if (!(v.RootView is DecorView d) || !d.Shown || d.Focused != null) return;
            FocusFinder.FirstFocusable(v)?.RequestFocus();
        }

        public void RemoveView(View view) { var i = children.IndexOf(view); if (i >= 0) RemoveViewAt(i); }

        public virtual void RemoveViewAt(int index)
        {
            if (index < 0 || index >= children.Count) return;
            var child = children[index];
            var hadFocus = child.HasFocus;
            var root = RootView;
            if (hadFocus) { var f = child.FindFocus(); if (root.windowFocus == f) root.windowFocus = null; }
            children.RemoveAt(index);
            child.Parent = null;
            if (hadFocus)
            {
                var f = child.FindFocus();
                f?.ClearFocusDetached();
                if (root is DecorView) Looper.MainLooper.Post(() => { if (root.FindFocus() == null) root.RequestFocus(); });
            }
        }

        public void RemoveAllViews() { for (int i = children.Count - 1; i >= 0; i--) RemoveViewAt(i); }

        internal override View FindViewTraversal(int id)
        {
            if (id == Id) return this;
            foreach (var c in children) { var v = c.FindViewTraversal(id); if (v != null) return v; }
            return null;
        }

        public override IEnumerable<View> Descendants()
        {
            yield return this;
            foreach (var c in children.ToList()) foreach (var v in c.Descendants()) yield return v;
        }

        public IReadOnlyList<View> Children => children;

        public override bool RequestFocus(FocusSearchDirection direction, Rect previouslyFocusedRect)
        {
            switch (DescendantFocusability)
            {
                case DescendantFocusability.BlockDescendants: return base.RequestFocus(direction, previouslyFocusedRect);
                case DescendantFocusability.AfterDescendants: return RequestFocusInDescendants(direction) || base.RequestFocus(direction, previouslyFocusedRect);
                default: return base.RequestFocus(direction, previouslyFocusedRect) || RequestFocusInDescendants(direction);
            }
        }

        protected virtual bool RequestFocusInDescendants(FocusSearchDirection direction)
        {
            if (Visibility != ViewStates.Visible) return false;
            var list = ((int)direction & (int)FocusSearchDirection.Forward) != 0 ? children.ToList() : Enumerable.Reverse(children).ToList();
            return list.Any(c => c.Visibility == ViewStates.Visible && c.RequestFocus(direction, null));
        }

        // A child (or a view under it) took focus.
        public virtual void RequestChildFocus(View child, View focused) => (Parent as ViewGroup)?.RequestChildFocus(this, focused);

        public override bool DispatchKeyEvent(KeyEvent e)
        {
            if (IsFocused) return base.DispatchKeyEvent(e);
            var child = FocusedChild;
            return child != null && child.DispatchKeyEvent(e);
        }

        public partial class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1, FillParent = -1, WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public partial class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
        }
    }

    public partial class View
    {
        internal void ClearFocusDetached()
        {
            if (!focused) return;
            focused = false;
            OnFocusChanged(false, FocusSearchDirection.Down, null);
        }
    }

    // The root of a window (an activity's or a dialog's): it owns the focus and the window token.
    public partial class DecorView : Android.Widget.FrameLayout
    {
        public DecorView(Context context, Java.Lang.Object owner) : base(context)
        {
            Owner = owner;
            DescendantFocusability = DescendantFocusability.AfterDescendants;
        }
        public Java.Lang.Object Owner { get; }
        public IBinder Token { get; } = new Binder();
        // The window is on screen (an activity that has been resumed once, or a showing dialog).
        public bool Shown => Owner is Android.App.Dialog dlg ? dlg.IsShowing : Owner is Android.App.Activity a && a.everResumed && !a.IsDestroyed;
        public View Focused => windowFocus != null && windowFocus.IsFocused && windowFocus.RootView == this ? windowFocus : FindFocus();

        // A key from the remote: pre-IME, the focused views, then (unhandled) D-pad focus movement.
        internal bool DispatchToViews(KeyEvent e)
        {
            var f = Focused;
            if (f != null && f.OnKeyPreIme(e.KeyCode, e)) return true;
            return DispatchKeyEvent(e);
        }

        internal bool MoveFocus(KeyEvent e)
        {
            if (e.Action != KeyEventActions.Down) return false;
            FocusSearchDirection? dir = e.KeyCode switch
            {
                Keycode.DpadUp => FocusSearchDirection.Up, Keycode.DpadDown => FocusSearchDirection.Down,
                Keycode.DpadLeft => FocusSearchDirection.Left, Keycode.DpadRight => FocusSearchDirection.Right,
                Keycode.Tab => FocusSearchDirection.Forward, _ => null
            };
            if (dir == null) return false;
            var f = Focused;
            if (f == null) return RequestFocus();
            var next = FocusFinder.FindNext(this, f, dir.Value);
            return next != null && next != f && next.RequestFocus(dir.Value);
        }
    }
}
