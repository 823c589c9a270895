/*
 * String checks for user input, covering email addresses and names; each rejects null before
 * running a regular expression.
 */
using System.Text.RegularExpressions;

namespace CyleRia.Core.Extensions
{
    public static class ValidationExtension
    {
        public static bool IsValidEmail(this string email)
        {
            if (email == null)
            {
                return false;
            }
            var pattern = @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
            var regex = new Regex(pattern);
            return regex.IsMatch(email);
        }

        /// <summary>
        /// Name can contain only digits, letters, underscore '_', space ' ' (but not a first symbol)
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static bool IsValidName(this string name)
        {
            if (name == null)
            {
                return false;
            }
            var pattern = @"^\w+( \w+)*$";
            var regex = new Regex(pattern);
            return regex.IsMatch(name);
        }
    }
}
