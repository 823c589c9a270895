/*
 * Maps a class rating to a star drawable name. A value of -1 gives ic_star_0, ratings on the
 * half-step grid from 0 to 5 keep their half, and any other value is rounded to a whole star
 * count.
 */
namespace CyleRia.FireTV.Converters
{
    using System;
    using System.Globalization;
    using System.Linq;
    using MvvmCross.Converters;

    public class ClassRatingImageValueConverter : MvxValueConverter<double, string>
    {
        protected override string Convert(double value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            if (value == -1D)
            {
                return "ic_star_0";
            }

            var result = string.Empty;

            value = Math.Round(value, 1);

            double[] allowedValues = { 0.0, 1.0, 1.5, 2.0, 2.5, 3.0, 3.5, 4.0, 4.5, 5.0 };

            if (allowedValues.Contains(value))
            {
                result = string.Format(CultureInfo.InvariantCulture, "ic_star_{0}", value);

                // For example, 3.5 formats as ic_star_3.5 and becomes ic_star_3_5, while 4.0
                // formats as ic_star_4 with no dot to replace.
                if (result.Contains("."))
                {
                    result = result.Replace(".", "_");
                }
            }
            else
            {
                // A value off the grid, such as 3.7, becomes 4 here and gives ic_star_4.
                value = Math.Round(value);                

                result = $"ic_star_{value}";

                return result;
            } 

            return result;
        }
    }
}
