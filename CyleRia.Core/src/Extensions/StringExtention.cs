/*
 * Converts any object to text without throwing: a null value or a failing ToString is logged and
 * gives an empty string.
 */
using System;
using CyleRia.Core.Helpers;

namespace CyleRia.Core.Extensions
{
    public static class StringExtention
    {
        public static string ToStringSafe(this object value)
        {
            try
            {

                return value.ToString();
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
                return "";
            }
        }
    }
}
