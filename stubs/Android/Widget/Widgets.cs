// Stands in for Android.Widget layouts, image views, progress bar and Toast (toasts are kept for the screen dump).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public partial class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public partial class LinearLayout : ViewGroup
    {
        public const int Horizontal = 0, Vertical = 1;
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int Orientation { get; set; } = Horizontal;
    }

    public partial class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public partial class GridLayout : ViewGroup
    {
        public const int Horizontal = 0, Vertical = 1;
        public GridLayout(Context context) : base(context) { }
        public GridLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public partial class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public partial class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public partial class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public int Progress { get; set; }
        public int Max { get; set; } = 100;
        public bool Indeterminate { get; set; } = true;
    }

    public partial class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Drawable Drawable { get; private set; }
        // The address of the image shown (set by the image loaders, or the app drawable's name), for the screen dump.
        public string ImageAddress { get; set; }

        public void SetImageDrawable(Drawable drawable)
        {
            Drawable = drawable;
            if (drawable is BitmapDrawable b && b.Bitmap?.Source != null) ImageAddress = b.Bitmap.Source;
        }
        public void SetImageBitmap(Bitmap bm) { Drawable = new BitmapDrawable(Context?.Resources, bm); ImageAddress = bm?.Source; }
        public void SetImageResource(int resId) { Drawable = Context.Resources.GetDrawable(resId); ImageAddress = resId == 0 ? null : Drawable.Description; }
    }

    public partial class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { Focusable = true; Clickable = true; }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { Focusable = true; Clickable = true; }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    // A toast: shown on the screen dump for a while after Show().
    public partial class Toast : Java.Lang.Object
    {
        static readonly List<(Toast toast, DateTime until)> shown = new List<(Toast, DateTime)>();
        /// <summary>
        /// The stub keeps a short toast for 4 seconds and a long one for 7; Android shows a short
        /// toast for about 2 seconds and a long one for about 3.5.
        /// </summary>
        public static TimeSpan ShortDuration = TimeSpan.FromSeconds(4), LongDuration = TimeSpan.FromSeconds(7);

        public Toast(Context context) { }
        public string Text { get; private set; }
        public ToastLength Duration { get; set; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context) { Text = text, Duration = duration };
        public static Toast MakeText(Context context, int resId, ToastLength duration) => MakeText(context, context.GetString(resId), duration);
        public void SetText(string text) => Text = text;

        public void Show()
        {
            // Show only records the toast with its end time and logs its text, so several toasts
            // count as visible at the same moment, whereas Android queues toasts and displays them
            // one after another.
            lock (shown) shown.Add((this, DateTime.UtcNow + (Duration == ToastLength.Long ? LongDuration : ShortDuration)));
            Log.I("Toast", Text);
        }

        public void Cancel() { lock (shown) shown.RemoveAll(t => t.toast == this); }

        // The toasts still on screen.
        public static IReadOnlyList<string> Visible
        {
            get { lock (shown) { shown.RemoveAll(t => t.until < DateTime.UtcNow); return shown.Select(t => t.toast.Text).ToList(); } }
        }
    }
}
