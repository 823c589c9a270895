/*
 * Gates child focus with a flag. True gives AfterDescendants, where the group takes focus only if
 * no child wants it, and false gives BlockDescendants, which keeps focus off every child.
 */
namespace CyleRia.FireTV.Converters
{
    using System;
    using System.Globalization;
    using Android.Views;
    using MvvmCross.Converters;

    public class DescendantFocusabilityValueConverter : MvxValueConverter<bool, DescendantFocusability>
    {
        protected override DescendantFocusability Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value)
            {
                return DescendantFocusability.AfterDescendants;
            }
            else
            {
                return DescendantFocusability.BlockDescendants;
            }
        }
    }
}
