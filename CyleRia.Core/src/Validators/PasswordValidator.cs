/*
 * Checks a password and its confirmation in a fixed order: minimum length, at least two character
 * classes, maximum length, then a match. The first check that fails shows an alert and returns
 * false.
 */
using System.Linq;
using Acr.UserDialogs;
using CyleRia.Core.Helpers;

namespace CyleRia.Core.Validators
{
    public class PasswordValidator
    {
        public static bool ValidatePassword(string password, string passwordConfirmation)
        {
            // A null, blank or too-short password fails here, before any character checks.
            if (string.IsNullOrWhiteSpace(password) || password.Length < ConstantHelper.MinPasswordLength)
            {
                UserDialogs.Instance.Alert(string.Format("Password can not be less then {0} characters", ConstantHelper.MinPasswordLength), default, default);
                return false;
            }

            // must contain 2 of the following, LowerCase Letter, UpperCase Letter, Number, Symbol
            int num = 0;

            // Upper Case Letter
            if (password.Any(s => char.IsUpper(s))) num++;

            // Lower Case Letter
            if (password.Any(s => char.IsLower(s))) num++;

            // Number
            if (num < 2)
            {
                // The number and symbol checks are skipped once two classes are found. For
                // example, "abcdefG" counts upper and lower, which makes 2.
                if (password.Any(s => char.IsNumber(s))) num++;
            }

            // Symbol
            if (num < 2)
            {
                // A symbol is any character that is not a letter, a digit or a control character,
                // such as a space or '!'.
                if (password.Any(s => !char.IsLetterOrDigit(s) && !char.IsControl(s))) num++;
            }

            if (num < 2)
            {
                UserDialogs.Instance.Alert("Password must contain at least two of next conditions:\n\n- Lower Case Letter\n- Upper Case Letter\n- Number\n- Symbol", default, default);
                return false;
            }

            // The maximum length is checked after the class rule, so a long weak password gets the
            // class alert first.
            if (password.Length > ConstantHelper.MaxPasswordLength)
            {
                UserDialogs.Instance.Alert(string.Format("Password can not be longer then {0} characters", ConstantHelper.MaxPasswordLength), default, default);
                return false;
            }

            // The match is checked last, with an exact, case-sensitive comparison.
            if (password != passwordConfirmation)
            {
                UserDialogs.Instance.Alert("Passwords don't match", default, default);
                return false;
            }

            return true;
        }
    }
}
