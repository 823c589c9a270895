/*
 * Formats a duration as whole minutes followed by " min", and Math.Round rounds midpoints to even,
 * so 2.5 minutes shows "2 min".
 */
namespace CyleRia.FireTV.Converters
{
    using System;
    using System.Globalization;
    using MvvmCross.Converters;

    public class TimeSpanToMinsValueConverter : MvxValueConverter<TimeSpan, string>
    {
        protected override string Convert(TimeSpan value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            var result = $"{Math.Round(value.TotalMinutes)} min";

            return result;
        }
    }
}
