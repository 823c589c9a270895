// Stands in for Android.Widget text views: TextView, EditText, Button, CompoundButton, CheckBox; and
// Android.Views.InputMethods (the soft keyboard the TV would show).
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;

namespace Android.Widget
{
    public partial class TextView : View
    {
        string text = "";
        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }

        public string Hint { get; set; }
        public bool IsPassword { get; set; }
        public string Error { get; set; }
        public GravityFlags Gravity { get; set; }
        public ImeAction ImeOptions { get; set; }
        public ICharSequence TextFormatted { get; private set; }
        public ColorStateList TextColors { get; private set; }
        /// <summary>
        /// Android gives the theme's text color when no color has been set. This stub gives black
        /// instead.
        /// </summary>
        public int CurrentTextColor => TextColors?.DefaultColor ?? Color.Black;
        public Drawable[] CompoundDrawablesRelative { get; private set; } = new Drawable[4];

        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        public string Text
        {
            get => text;
            set => SetText(new SpannableString(value ?? ""), BufferType.Normal);
        }

        public void SetText(string value) => Text = value;
        public void SetText(int resid) => Text = Context.Resources.GetString(resid);

        public void SetText(ICharSequence value, BufferType type)
        {
            var before = text;
            var after = value?.ToString() ?? "";
            TextFormatted = value;
            // Android notifies text watchers on every setText, even when the text is unchanged.
            // This stub raises no event when the old and new strings are equal.
            if (before == after) return;
            BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(before, 0, before.Length, after.Length));
            text = after;
            var cs = value ?? new SpannableString("");
            OnTextChanged(cs, 0, before.Length, after.Length);
            TextChanged?.Invoke(this, new TextChangedEventArgs(after, 0, before.Length, after.Length));
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(cs));
        }

        protected virtual void OnTextChanged(ICharSequence text, int start, int lengthBefore, int lengthAfter) { }

        public void SetTextColor(Color color) => TextColors = new ColorStateList(new[] { new int[0] }, new int[] { color });
        public void SetTextColor(ColorStateList colors) => TextColors = colors;

        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(Drawable start, Drawable top, Drawable end, Drawable bottom)
            => CompoundDrawablesRelative = new[] { start, top, end, bottom };

        // The IME's action key (Done, Next, ...) on this field.
        public virtual void OnEditorAction(ImeAction actionCode)
        {
            var e = new EditorActionEventArgs(false, actionCode, null);
            EditorAction?.Invoke(this, e);
            if (e.Handled) return;
            // This stub only moves focus for Next and hides the keyboard for Done. Android also
            // handles Previous, moving focus backward.
            if (actionCode == ImeAction.Next) FocusSearch(FocusSearchDirection.Forward)?.RequestFocus(FocusSearchDirection.Forward);
            else if (actionCode == ImeAction.Done) InputMethodManager.Instance.HideSoftInputFromWindow(WindowToken, 0);
        }

        public partial class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }
    }

    public partial class EditText : TextView
    {
        public EditText(Context context) : base(context) { Init(); }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { Init(); }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Init(); }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { Init(); }
        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Init(); }
        void Init() { Focusable = true; FocusableInTouchMode = true; }

        public int SelectionStart { get; private set; }

        // Center opens the on-screen keyboard; Enter is its action key (the field's imeOptions, Done by default).
        public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e) => keyCode == Keycode.Enter || keyCode == Keycode.DpadCenter || base.OnKeyDown(keyCode, e);

        public override bool OnKeyUp([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.DpadCenter) { InputMethodManager.Instance.ShowSoftInput(this, 0); return true; }
            if (keyCode != Keycode.Enter) return base.OnKeyUp(keyCode, e);
            OnEditorAction(ImeOptions == ImeAction.Unspecified ? ImeAction.Done : ImeOptions);
            return true;
        }
        /// <summary>
        /// Android throws IndexOutOfBoundsException for an index outside the text. This stub stores
        /// any index as given.
        /// </summary>
        public void SetSelection(int index) => SelectionStart = index;
    }

    public partial class Button : TextView
    {
        public Button(Context context) : base(context) { Init(); }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { Init(); }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Init(); }
        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Init(); }
        void Init() { Focusable = true; Clickable = true; }
    }

    public partial class CompoundButton : Button
    {
        bool isChecked;
        /// <summary>
        /// Android's CompoundButton toggles inside performClick. This stub toggles through a Click
        /// handler, so a button built with the handle constructor never toggles, and Clickable is
        /// set true when that handler is added.
        /// </summary>
        public CompoundButton(Context context) : base(context) { Click += (s, e) => Toggle(); }
        public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { Click += (s, e) => Toggle(); }
        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public bool Checked
        {
            get => isChecked;
            set { if (isChecked == value) return; isChecked = value; CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value)); }
        }
        public void Toggle() => Checked = !Checked;

        public partial class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public partial class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public partial class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction { Unspecified = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6, Previous = 7 }
    [Flags] public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }

    // The soft keyboard: the stand-in only records whether it was asked to hide.
    public partial class InputMethodManager : Java.Lang.Object
    {
        internal static readonly InputMethodManager Instance = new InputMethodManager();
        public bool IsActive { get; private set; }
        public bool ShowSoftInput(View view, int flags) { IsActive = true; return true; }
        /// <summary>
        /// The window token and the flags are ignored here, so any hide request clears IsActive.
        /// </summary>
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) { var was = IsActive; IsActive = false; return was; }
    }
}
