// Stands in for Google.Android.Material.TextField (TextInputEditText, TextInputLayout) and AndroidX.AppCompat.Widget.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace AndroidX.AppCompat.Widget
{
    public partial class AppCompatEditText : EditText
    {
        public AppCompatEditText(Context context) : base(context) { }
        public AppCompatEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AppCompatEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace Google.Android.Material.TextField
{
    public partial class TextInputEditText : AndroidX.AppCompat.Widget.AppCompatEditText
    {
        public TextInputEditText(Context context) : base(context) { }
        public TextInputEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextInputEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected TextInputEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public partial class TextInputLayout : LinearLayout
    {
        public TextInputLayout(Context context) : base(context) { Orientation = Vertical; }
        public TextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs) { Orientation = Vertical; }
        public string Hint { get; set; }
        /// <summary>
        /// Material's TextInputLayout turns ErrorEnabled on by itself when it is given a non-empty
        /// error. Here Error is a plain property that leaves ErrorEnabled unchanged.
        /// </summary>
        public string Error { get; set; }
        public bool ErrorEnabled { get; set; }
    }
}
