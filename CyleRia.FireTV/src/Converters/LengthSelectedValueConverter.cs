/*
 * Returns a solid background for a length option, with one fixed colour when selected and another
 * when not. Each call builds a new ColorDrawable, so bound views never share one instance.
 */
namespace CyleRia.FireTV.Converters
{
    using System;
    using System.Globalization;
    using Android.Graphics;
    using Android.Graphics.Drawables;
    using MvvmCross.Converters;

    public class LengthSelectedValueConverter : MvxValueConverter<bool, Drawable>
    {
        protected override Drawable Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value)
            {
                return new ColorDrawable(Color.ParseColor("#922887"));
            }
            else
            {
                return new ColorDrawable(Color.ParseColor("#888888"));
            }
        }
    }
}
