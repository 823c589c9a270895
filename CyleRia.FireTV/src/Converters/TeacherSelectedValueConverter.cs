/*
 * Gives a selected teacher a new translucent colour drawable and an unselected one a transparent
 * background; Color.ParseColor reads the eight-digit string as alpha first, then red, green and
 * blue.
 */
namespace CyleRia.FireTV.Converters
{
    using System;
    using System.Globalization;
    using Android.Graphics;
    using Android.Graphics.Drawables;
    using MvvmCross.Converters;

    public class TeacherSelectedValueConverter : MvxValueConverter<bool, Drawable>
    {
        protected override Drawable Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value)
            {
                return new ColorDrawable(Color.ParseColor("#5CFE04ED"));
            }
            else
            {
                return new ColorDrawable(Color.Transparent);
            }
        }
    }
}
