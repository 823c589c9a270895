/*
 * Holds shared keys and labels, plus screen margins that are computed once, when the class is
 * first used, from the system display size.
 */
using Android.App;
using Android.Runtime;
using Android.Content.Res;

namespace CyleRia.FireTV.Helpers
{
    public static class FireTVConstants
    {
        /// <summary>
        /// Read from the application context on every access rather than cached.
        /// </summary>
        public static float Density
        {
            get {
                return Application.Context.Resources.DisplayMetrics.Density;
            }
        }

        public static string TeacherImageBaseAddress = "https://media.example/Portals/0/";
        public static string OriginalFilter = "OriginalFilter";
        public static string CurrentFilter = "CurrentFilter";
        public static readonly int HorizontalMargin;
        public static readonly int VerticalMargin;
        public static (string, string) Reload = ("Reload", "True");
        public static string NavigatedFromFavorites = "NavigatedFromFavorites";
        public static string GoodValue = "Good Value";
        public static string OnSale = "On Sale!";

        static FireTVConstants()
        {
            // Both values are pixel counts. The margins are 3.55% of them, rounded up: 1920 ×
            // 0.0355 = 68.16 gives 69, and 1080 × 0.0355 = 38.34 gives 39.
            var displayMetrics = Android.Content.Res.Resources.System.DisplayMetrics;
            float heightPixels = displayMetrics.HeightPixels;
            float widthPixels = displayMetrics.WidthPixels;

            HorizontalMargin = (int)Java.Lang.Math.Ceil(widthPixels * 0.0355);
            VerticalMargin = (int)Java.Lang.Math.Ceil(heightPixels * 0.0355);
        }
    }
}
