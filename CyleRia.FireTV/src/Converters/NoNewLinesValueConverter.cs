/*
 * Strips every line feed and carriage return, joining lines with no space in between, and a null
 * value stays null.
 */
namespace CyleRia.FireTV.Converters
{
    using System;
    using System.Globalization;
    using MvvmCross.Converters;

    public class NoNewLinesValueConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            return value?.Replace("\n", "").Replace("\r", "");
        }
    }
}
