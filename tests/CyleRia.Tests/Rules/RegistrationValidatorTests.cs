/*
 * Checks the Validator's static password, text and e-mail rules through each result's IsValid and
 * Errors. The Errors are joined into one string: password cases compare only its start, text cases
 * the whole string.
 */
using CyleRia.FireTV.Helpers;
using Xunit;

namespace CyleRia.Tests.Rules
{
    // The register form's rules (the app's Validator): username length, password rules, not-empty names, e-mail format.
    public class RegistrationValidatorTests
    {
        /// <summary>
        /// "Stretch1" and "stretch!" pass by mixing kinds of character; "   " fails on length
        /// alone; "1234567" is long enough but has only digits, so it fails the two-kinds rule.
        /// </summary>
        [Theory]
        [InlineData("Stretch1", null)]
        [InlineData("stretch!", null)]
        [InlineData("Short1", "Password can not be less then 7 characters")]
        [InlineData("   ", "Password can not be less then 7 characters")]
        [InlineData("onlylowercase", "Password must contain at least two of next conditions")]
        [InlineData("1234567", "Password must contain at least two of next conditions")]
        public void Password_NeedsSevenCharactersAndTwoKindsOfCharacter(string password, string error)
        {
            var result = Validator.ValidatePassword(password);
            Assert.Equal(error == null, result.IsValid);
            if (error != null) Assert.StartsWith(error, string.Concat(result.Errors));
        }

        /// <summary>
        /// "Aa" plus 49 x's makes 51 characters, one over the limit.
        /// </summary>
        [Fact]
        public void Password_LongerThanFiftyIsRejected()
            => Assert.StartsWith("Password can not be longer then 50", string.Concat(Validator.ValidatePassword("Aa" + new string('x', 49)).Errors));

        [Theory]
        [InlineData("abcd", 5, "Username must contain at least 5 symbols")]
        [InlineData("abcde", 5, null)]
        [InlineData("", -1, "DisplayName can not be empty")]
        [InlineData("a<b", -1, "DisplayName can not contain symbols '<' or '>'")]
        [InlineData("Yoga Fan", -1, null)]
        public void Text_MinimumLengthOrNotEmptyWithoutAngleBrackets(string value, int minLength, string error)
        {
            // A positive minLength selects the Username wording; -1 selects DisplayName, where the
            // expected messages are the not-empty and angle-bracket ones.
            var name = minLength > 0 ? "Username" : "DisplayName";
            var result = Validator.Validate(value, name, minLength);
            Assert.Equal(error == null, result.IsValid);
            if (error != null) Assert.Equal(error, string.Concat(result.Errors));
        }

        /// <summary>
        /// A null address is expected to come back invalid rather than throw.
        /// </summary>
        [Theory]
        [InlineData("newbie@mail.com", true)]
        [InlineData("first.last@sub.domain.org", true)]
        [InlineData("not-an-email", false)]
        [InlineData(null, false)]
        public void Email_Format(string email, bool valid) => Assert.Equal(valid, Validator.ValidateEmail(email).IsValid);
    }
}
