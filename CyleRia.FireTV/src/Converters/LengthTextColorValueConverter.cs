/*
 * Colours length text: null or empty text and the placeholder dash string get the secondary text
 * colour, and any other text is white.
 */
namespace CyleRia.FireTV.Converters
{
    using System;
    using System.Globalization;
    using Android.App;
    using Android.Graphics;
    using AndroidX.Core.Content;
    using MvvmCross.Converters;

    public class LengthTextColorValueConverter : MvxValueConverter<string, Color>
    {
        protected override Color Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            if (string.IsNullOrEmpty(value))
            {
                return new Color(ContextCompat.GetColor(Application.Context, Resource.Color.txt_color_secondary));
            }

            int color;

            // The comparison needs both the leading space and the em dash, so a dash without the
            // space is coloured white.
            if (value == " —")
            {
                color = ContextCompat.GetColor(Application.Context, Resource.Color.txt_color_secondary);
            }
            else
            {
                color = ContextCompat.GetColor(Application.Context, Resource.Color.white);
            }
            
            return new Color(color);
        }
    }
}
