using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CyleRia.Tests.Jobs
{
    // Activating the device (activate-now page, log in, register, activation code), About and Deactivate, as a user with a remote.
    public class AccountJobTests
    {
        /// <summary>
        /// Reads the backend's device list. Single throws unless exactly one device is known, and
        /// the cast gives null when that device has no user, which the Deactivate test relies on.
        /// </summary>
        static string LinkedUser(DeviceSession s) => (string)((JArray)s.ServerState()["Devices"]).Single()["User"];

        /// <summary>
        /// Opens the login form from Home's ACTIVATE NOW. An empty user or password skips typing
        /// that field, so the required-field errors can be shown. The method returns right after
        /// the click, so callers wait for the next screen themselves.
        /// </summary>
        static void LogIn(DeviceSession s, string user, string password)
        {
            s.Send("click \"ACTIVATE NOW\"");
            s.Send("click activateLoginButton");
            s.WaitFor("LOG IN");
            if (user != "") s.Send($"type usernameInput {user}");
            if (password != "") s.Send($"type passwordInput {password}");
            s.Send("click loginBtn");
        }

        [Fact]
        public void ActivateNow_ShowsTheDeviceTypeAndTheThreeWays()
        {
            using var s = new DeviceSession();
            s.Send("click \"ACTIVATE NOW\"");
            var screen = s.Screen();
            // The header text must contain FireTV, and the raw DEVICE_TYPE token must not appear
            // anywhere on screen.
            Assert.Matches("textViewActive \"[^\"]*FireTV", screen);
            Assert.Contains("textViewDesc \"", screen);
            Assert.DoesNotContain("DEVICE_TYPE", screen);
            foreach (var way in new[] { "Log in", "Register", "Activation code" }) Assert.Contains($"\"{way}\"", screen);
        }

        [Fact]
        public void LogIn_EmptyFieldsThenWrongPasswordThenRight_LinksTheUserAndReloadsHome()
        {
            using var s = new DeviceSession();
            LogIn(s, "", "");
            var screen = s.Screen();
            Assert.Contains("Username is required.", screen);
            Assert.Contains("Password is required.", screen);

            s.Send("type usernameInput yogafan");
            s.Send("type passwordInput wrong");
            s.Send("click loginBtn");
            // A wrong password gives an error dialog, which is closed with acceptOkButton before
            // the second attempt.
            s.WaitFor("An error occurred during authorization");
            s.Send("click acceptOkButton");

            s.Send("type usernameInput yogafan");
            s.Send("type passwordInput Stretch123");
            s.Send("click loginBtn");
            // Success is seen through Home's MY FAVORITES entry. The page is rebuilt as
            // MenuHostPage without ACTIVATE NOW, and the backend now links yogafan to the device.
            screen = s.WaitFor("MY FAVORITES");
            Assert.Contains("== MenuHostPage ==", screen);
            Assert.DoesNotContain("\"ACTIVATE NOW\"", screen);
            Assert.Equal("yogafan", LinkedUser(s));
        }

        [Fact]
        public void Register_ShowsErrorsRejectsATakenNameThenCreatesTheUserAndLogsIn()
        {
            using var s = new DeviceSession();
            s.Send("click \"ACTIVATE NOW\"");
            s.Send("click activateRegisterButton");
            s.WaitFor("REGISTER");
            // The three typed values are each too short or malformed, and the other three fields
            // stay empty, so one click brings up all six messages.
            s.Send("type registerUsernameInput abc");
            s.Send("type registerPasswordInput short");
            s.Send("type registerEmailInput not-an-email");
            s.Send("click registerBtn");
            var screen = s.Screen();
            foreach (var error in new[] { "Username must contain at least 5 symbols", "Password can not be less then 7 characters",
                "DisplayName can not be empty", "Email is invalid", "FirstName can not be empty", "LastName can not be empty" })
                Assert.Contains(error, screen);

            s.Send("type registerUsernameInput yogafan");
            s.Send("type registerPasswordInput Stretch123");
            s.Send("type registerDisplayNameInput Newbie");
            s.Send("type registerEmailInput newbie@mail.com");
            s.Send("type registerFirstNameInput New");
            s.Send("type registerInput Bie");
            s.Send("click registerBtn");
            // yogafan already exists on the backend (the login test signs in with it), so this
            // attempt is refused with a dialog.
            s.WaitFor("This username is already used");
            s.Send("click acceptOkButton");

            // Only the username changes; the other fields keep their typed values for the next
            // submit.
            s.Send("type registerUsernameInput newbie");
            s.Send("click registerBtn");
            s.WaitFor("Welcome!");
            s.Send("click acceptOkButton");
            s.WaitFor("MY FAVORITES");
            // The new account's stored email and the device link show that the registration
            // reached the backend.
            var user = ((JArray)s.ServerState()["Users"]).Single(u => (string)u["Username"] == "newbie");
            Assert.Equal("newbie@mail.com", (string)user["Email"]);
            Assert.Equal("newbie", LinkedUser(s));
        }

        [Fact]
        public void ActivationCode_EnteredOnTheWebsite_LinksTheDeviceSeenAtNextStart()
        {
            using var first = new DeviceSession();
            first.Send("click \"ACTIVATE NOW\"");
            first.Send("click activateCodeButton");
            var screen = first.WaitFor("ACTIVATION CODE");
            // The code is read from the screen text: the word characters inside the quotes after
            // activationCodeText.
            var code = Regex.Match(screen, "activationCodeText \"(\\w+)\"").Groups[1].Value;
            Assert.Contains(code, first.ServerState()["ActivationCodes"].ToString());
            // Posts the code, username and password to the backend's activate path, as the website
            // would; the reply must start with "Device activated".
            Assert.StartsWith("Device activated",
                first.Post("activate", new Dictionary<string, string> { ["code"] = code, ["username"] = "pastuser", ["password"] = "Stretch123" }));
            // Quit ends only the device program. The second session reuses the data folder and
            // server URL, so it starts no backend of its own and sees the link made above.
            first.Quit();

            using var second = new DeviceSession(first.DataDir, first.ApiUrl);
            second.WaitFor("MY FAVORITES");
            Assert.Equal("pastuser", LinkedUser(second));
        }

        [Fact]
        public void About_ShowsDeviceAndVersion_DeactivateUnlinksAndReloadsHome()
        {
            using var s = new DeviceSession();
            LogIn(s, "yogafan", "Stretch123");
            s.WaitFor("MY FAVORITES");
            s.Send("click \"ABOUT\"");
            var screen = s.WaitFor("Deactivate");
            // The expected version comes from android:versionCode in the FireTV project's manifest
            // under the solution root. For example, a versionCode of 12 requires the text Version
            // 12 followed by a closing quote.
            var manifest = System.IO.File.ReadAllText(System.IO.Path.Combine(DeviceSession.Root, "CyleRia.FireTV", "Properties", "AndroidManifest.xml"));
            Assert.Contains($"Version {Regex.Match(manifest, "android:versionCode=\"(\\d+)\"").Groups[1].Value}\"", screen);
            Assert.Matches("textViewHeaderAbout \"[^\"]*FireTV", screen);
            Assert.Matches("textViewAboutGrid \"[^\"]*Version \\d", screen);
            Assert.DoesNotContain("Subscription details", screen);

            s.Send("click deactivateButton");
            screen = s.WaitFor("ACTIVATE NOW");
            Assert.DoesNotContain("MY FAVORITES", screen);
            // After deactivation the device stays on the backend with no user, so LinkedUser gives
            // null.
            Assert.Null(LinkedUser(s));
        }
    }
}
