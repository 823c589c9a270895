/*
 * Reaches the binding's private GetFractionalString by reflection, on an instance built without
 * running its constructor, and checks the two-digit cents it returns for whole and fractional
 * prices.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using CyleRia.FireTV.TargetBindings;
using Xunit;

namespace CyleRia.Tests.Rules
{
    // The cents of an offer's price as the offer card prints them (superscript beside the whole dollars).
    public class OfferPriceRuleTests
    {
        [Theory]
        [InlineData("60", "00")]
        [InlineData("60.00", "00")]
        [InlineData("9.99", "99")]
        [InlineData("4.5", "50")]
        public void FractionalStringHasTwoDigitsAlsoForWholeDollars(string price, string cents)
        {
            var binding = (OfferStyleTargetBinding)RuntimeHelpers.GetUninitializedObject(typeof(OfferStyleTargetBinding));
            var method = typeof(OfferStyleTargetBinding).GetMethod("GetFractionalString", BindingFlags.Instance | BindingFlags.NonPublic);
            // Parsing with the invariant culture reads the dot as the decimal separator under any
            // locale; 4.5 yields "50", padded to two digits.
            Assert.Equal(cents, method.Invoke(binding, new object[] { decimal.Parse(price, System.Globalization.CultureInfo.InvariantCulture) }));
        }
    }
}
