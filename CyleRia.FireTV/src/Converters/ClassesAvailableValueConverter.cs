/*
 * Sets visibility from a class count and a converter parameter that names the target view. The
 * list shows only when the count is positive, and the empty-state text shows only when the count
 * is zero or less.
 */
namespace CyleRia.FireTV.Converters
{
    using System;
    using System.Globalization;
    using Android.Views;
    using MvvmCross.Converters;

    public class ClassesAvailableValueConverter : MvxValueConverter<int, ViewStates>
    {
        /// <summary>
        /// Parameter values the binding must pass exactly, since the comparison is ordinal and
        /// case-sensitive.
        /// </summary>
        private const string ClassesList = "ClassesList";
        private const string NoClassesText = "NoClassesText";

        protected override ViewStates Convert(int value, Type targetType, object parameter, CultureInfo culture)
        {
            // A missing or non-string parameter hides the view, and so does an unrecognised name.
            if (parameter is not string data)
            {
                return ViewStates.Gone;
            }

            if (data == ClassesList)
            {

                if (value > 0)
                {
                    return ViewStates.Visible;
                }

                return ViewStates.Gone;
            }

            if (data == NoClassesText)
            {

                if (value > 0)
                {
                    return ViewStates.Gone;
                }

                return ViewStates.Visible;
            }

            return ViewStates.Gone;
        }
    }
}
