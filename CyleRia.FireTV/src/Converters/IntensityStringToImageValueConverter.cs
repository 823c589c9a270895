/*
 * Maps the four known intensity labels to the drop icons ic_drop_1 through ic_drop_4, and any
 * other label, including null, falls to ic_drop_0.
 */
namespace CyleRia.FireTV.Converters
{
    using System;
    using System.Globalization;
    using MvvmCross.Converters;

    public class IntensityStringToImageValueConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            // Matching is exact and case-sensitive, so any change to the label text must be copied
            // here.
            switch (value)
            {
                case "Ahhhhhh": return "ic_drop_1";
                case "Everyday Namaste": return "ic_drop_2";
                case "You'll Feel It": return "ic_drop_3";
                case "Bring a Towel": return "ic_drop_4";
                default: return "ic_drop_0";
            }
        }
    }
}
