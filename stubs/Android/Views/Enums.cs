// Stands in for the Android.Views enums and KeyEvent the app uses.
using System;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
    public enum DescendantFocusability { BeforeDescendants = 0x20000, AfterDescendants = 0x40000, BlockDescendants = 0x60000 }
    public enum FocusSearchDirection { Backward = 1, Forward = 2, Left = 17, Up = 33, Right = 66, Down = 130 }
    public enum KeyEventActions { Down = 0, Up = 1, Multiple = 2 }
    public enum TextAlignment { Inherit = 0, Gravity = 1, TextStart = 2, TextEnd = 3, Center = 4, ViewStart = 5, ViewEnd = 6 }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0, CenterHorizontal = 1, Left = 3, Right = 5, CenterVertical = 16, Center = 17, Top = 48, Bottom = 80,
        Start = 8388611, End = 8388613,
    }

    public enum Keycode
    {
        Unknown = 0, Home = 3, Back = 4, Num0 = 7, Num1, Num2, Num3, Num4, Num5, Num6, Num7, Num8, Num9,
        DpadUp = 19, DpadDown = 20, DpadLeft = 21, DpadRight = 22, DpadCenter = 23,
        Tab = 61, Space = 62, Enter = 66, Del = 67, Menu = 82, Search = 84,
        MediaPlayPause = 85, MediaStop = 86, MediaNext = 87, MediaPrevious = 88, MediaRewind = 89, MediaFastForward = 90,
        Escape = 111, MediaPlay = 126, MediaPause = 127,
    }

    public partial class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
        /// <summary>
        /// These are settable in this stub, while Android's KeyEvent exposes the repeat count and
        /// canceled state through getters only.
        /// </summary>
        public int RepeatCount { get; set; }
        public bool IsCanceled { get; set; }
        public override string ToString() => $"KeyEvent {Action} {KeyCode}";
    }

    public partial interface IViewParent
    {
        IViewParent Parent { get; }
    }
}
