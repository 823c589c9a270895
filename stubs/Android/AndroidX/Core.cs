// Stands in for AndroidX.Core.Content (ContextCompat), AndroidX.Core.Content.PM (PackageInfoCompat),
// AndroidX.ConstraintLayout.Widget (ConstraintLayout) and the namespace AndroidX.Leanback.App.
using System;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.Core.Content
{
    public static partial class ContextCompat
    {
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id);
        public static Drawable GetDrawable(Context context, int id) => context.Resources.GetDrawable(id);

        // A colour resource, or a drawable selector (the stand-in does not read selector files: it keeps the name).
        public static ColorStateList GetColorStateList(Context context, int id)
            => Resources.KindOf(id) == "color"
                ? new ColorStateList("@color/" + Resources.NameOf(id), context.Resources.GetColor(id))
                : new ColorStateList("@" + Resources.KindOf(id) + "/" + Resources.NameOf(id), Color.Black);
    }
}

namespace AndroidX.Core.Content.PM
{
    public static partial class PackageInfoCompat
    {
        public static long GetLongVersionCode(PackageInfo info) => info.LongVersionCode;
    }
}

namespace AndroidX.ConstraintLayout.Widget
{
    public partial class ConstraintLayout : ViewGroup
    {
        public ConstraintLayout(Context context) : base(context) { }
        public ConstraintLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ConstraintLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ConstraintLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace AndroidX.Leanback.App
{
    // Named only in `using`s of the app; the namespace needs a type.
    public partial class BrowseSupportFragment : AndroidX.Fragment.App.Fragment { }
}
