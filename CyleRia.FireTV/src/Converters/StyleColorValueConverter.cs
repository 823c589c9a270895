/*
 * Picks a text colour from a flag. True resolves the white colour resource and false the secondary
 * text colour, and each one is read through ContextCompat from the application context on every
 * conversion.
 */
namespace CyleRia.FireTV.Converters
{
    using System;
    using System.Globalization;
    using Android.App;
    using Android.Graphics;
    using AndroidX.Core.Content;
    using MvvmCross.Converters;

    public class StyleColorValueConverter : MvxValueConverter<bool, Color>
    {
        protected override Color Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value)
            {
                return new Color(ContextCompat.GetColor(Application.Context, Resource.Color.white));
            }
            else
            {
                return new Color(ContextCompat.GetColor(Application.Context, Resource.Color.txt_color_secondary));
            }
        }
    }
}
