/*
 * Converts a validation result into an observable dictionary keyed by the string form of each
 * error's target.
 */
using System;
using MvvmValidation;

namespace CyleRia.FireTV.Helpers
{
    public static class ValidationResultExtension
    {
        public static ObservableDictionary<string, string> AsObservableDictionary(this ValidationResult result)
        {
            var observableDictionary = new ObservableDictionary<string, string>();

            foreach (var item in result.ErrorList)
            {
                var key = item.Target.ToString();
                var value = item.ErrorText;

                // Errors that share a target are joined with newlines in ErrorList order, e.g.
                // "Required" then "Too short" for one field give "Required", a newline, then "Too
                // short".
                if (observableDictionary.ContainsKey(key))
                {
                    observableDictionary[key] = observableDictionary[key] + Environment.NewLine + value;
                }
                else
                {
                    observableDictionary[key] = value;
                }
            }

            return observableDictionary;
        }
    }
}
