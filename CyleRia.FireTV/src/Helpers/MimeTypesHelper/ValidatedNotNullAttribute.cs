/*
 * Marker attribute for method parameters that carries no data, applies once per parameter and is
 * not inherited.
 */
namespace CyleRia.FireTV.Helpers.MimeTypesHelper
{
    using System;

    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = false)]
    public sealed class ValidatedNotNullAttribute : Attribute
    {
        public ValidatedNotNullAttribute()
        {
        }
    }
}
