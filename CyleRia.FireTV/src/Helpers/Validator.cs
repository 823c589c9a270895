/*
 * Builds MvvmValidation RuleResult values for form input: an e-mail format check, and a text check
 * that enforces either a minimum length or a not-empty, no-angle-bracket rule. Each check returns
 * a fresh RuleResult that is valid when no error was added, so callers read IsValid and the error
 * text.
 */
using MvvmValidation;
using System.Linq;
using System.Text.RegularExpressions;
using CyleRia.Core.Helpers;

namespace CyleRia.FireTV.Helpers
{
    public class Validator
    {
        public static RuleResult ValidateEmail(string email)
        {
            var result = new RuleResult();

            if (email == null)
            {
                result.AddError("Email is invalid");
                return result;
            }

            // Accepts a local part of word characters, hyphens and dots, then a domain of
            // dot-ended labels or a bracketed numeric prefix, ending in 2 to 4 letters or 1 to 3
            // digits plus an optional closing bracket. The Regex is built on every call.
            var regex = new Regex(@"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
            var match = regex.IsMatch(email);
            if (!match)
            {
                result.AddError("Email is invalid");
                return result;
            }

            return result;
        }

        /// <summary>
        /// A positive minLength replaces the other checks and only length is tested. For example,
        /// "ab" with minLength 3 gives "Name must contain at least 3 symbols", while a long
        /// whitespace-only value passes. The default of -1 runs the not-empty and
        /// restricted-character checks, stopping at the first failure.
        /// </summary>
        public static RuleResult Validate(string value, string propertyName, int minLength = -1)
        {
            if (minLength > 0)
            {
                if (value == null || value.Length < minLength)
                {
                    var result = new RuleResult();
                    result.AddError(string.Format("{0} must contain at least {1} symbols", propertyName, minLength));
                    return result;
                }
            }
            else
            {
                var result = IsNotEmptyValidation(value, propertyName);
                if (!result.IsValid)
                {
                    return result;
                }

                result = RestrictedCharactersValidation(value, propertyName);
                if (!result.IsValid)
                {
                    return result;
                }
            }

            return new RuleResult();
        }

        /// <summary>
        /// The rules of Core's PasswordValidator: length between MinPasswordLength and
        /// MaxPasswordLength, and at least two of upper case, lower case, number, symbol.
        /// </summary>
        public static RuleResult ValidatePassword(string password)
        {
            var result = new RuleResult();
            if (string.IsNullOrWhiteSpace(password) || password.Length < ConstantHelper.MinPasswordLength)
            {
                result.AddError(string.Format("Password can not be less then {0} characters", ConstantHelper.MinPasswordLength));
            }
            else if (new[] { password.Any(char.IsUpper), password.Any(char.IsLower), password.Any(char.IsNumber), password.Any(s => !char.IsLetterOrDigit(s) && !char.IsControl(s)) }.Count(b => b) < 2)
            {
                result.AddError("Password must contain at least two of next conditions:\n\n- Lower Case Letter\n- Upper Case Letter\n- Number\n- Symbol");
            }
            else if (password.Length > ConstantHelper.MaxPasswordLength)
            {
                result.AddError(string.Format("Password can not be longer then {0} characters", ConstantHelper.MaxPasswordLength));
            }

            return result;
        }

        private static RuleResult IsNotEmptyValidation(string value, string propertyName)
        {
            var result = new RuleResult();
            if (string.IsNullOrWhiteSpace(value))
            {
                result.AddError(propertyName + " can not be empty");
                return result;
            }

            return result;
        }

        private static RuleResult MaxCharactersValidation(string value, string propertyName, int maxCaracters)
        {
            var result = new RuleResult();
            if (value.Length > maxCaracters)
            {
                result.AddError(string.Format("{0} can not be longer then {1} characters", propertyName, maxCaracters));
                return result;
            }

            return result;
        }

        private static RuleResult RestrictedCharactersValidation(string value, string propertyName)
        {
            var result = new RuleResult();
            // Only '<' and '>' are rejected.
            if (value.Contains("<") || value.Contains(">"))
            {
                result.AddError(propertyName + " can not contain symbols '<' or '>'");
                return result;
            }

            return result;
        }
    }
}
