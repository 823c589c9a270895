/*
 * Turns a flag into an image alpha on the 0 to 255 scale, where true gives 127, about half
 * opacity, and false gives fully opaque 255.
 */
namespace CyleRia.FireTV.Converters
{
    using System;
    using System.Globalization;
    using MvvmCross.Converters;

    public class AudioClassImageAlphaValueConverter : MvxValueConverter<bool, int>
    {
        protected override int Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value)
            {
                return 127;
            }
            else
            {
                return 255;
            }
        }

        /// <summary>
        /// The reverse mapping reads only an alpha of exactly 127 as true, so any other value, such
        /// as 128, comes back false.
        /// </summary>
        protected override bool ConvertBack(int value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == 127)
            {
                return true;
            }
            else
            {

                return false;
            }
        }
    }
}
