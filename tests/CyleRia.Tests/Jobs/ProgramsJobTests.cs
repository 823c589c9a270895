/*
 * These tests open programs through the menu and check their screens. Each helper step waits for a
 * text before sending the next command, so every click lands on a page that has loaded. LogIn
 * links a seeded user through the app's login form, and JoinJobTests uses it too. The tests cover
 * the category grid, the details tabs, the guide e-mail that needs a linked user, and the
 * program's class grid.
 */
using System.Linq;
using Xunit;

namespace CyleRia.Tests.Jobs
{
    // Programs: all programs by category, a program's details (tabs, Read more, e-mail the guide) and its classes.
    public class ProgramsJobTests
    {
        // Opens ALL PROGRAMS and the named program's details.
        static void OpenProgram(DeviceSession device, string program)
        {
            // Waiting for a Home row first makes sure the menu is there to click.
            device.WaitFor("CLASSES BY TIME");
            device.Send("click \"ALL PROGRAMS\"");
            device.WaitFor(program);
            device.Send($"click \"{program}\"");
            // The Go to classes button text is the sign that the details page has loaded.
            device.WaitFor("Go to classes");
        }

        // Links the device to a seeded user: ACTIVATE NOW → Log in.
        internal static void LogIn(DeviceSession device, string username)
        {
            // ACTIVATE NOW is the menu item of a device with no linked user, so this also checks
            // that start state.
            device.WaitFor("ACTIVATE NOW");
            device.Send("click \"ACTIVATE NOW\"");
            device.WaitFor("Activation code");
            device.Send("click activateLoginButton");
            device.WaitFor("LOG IN");
            device.Send($"type usernameInput {username}");
            // Every seeded user signs in with this password.
            device.Send("type passwordInput Stretch123");
            device.Send("click loginBtn");
            // MY FAVORITES appears in the menu only once a user is linked, so it marks the end of
            // the login.
            device.WaitFor("MY FAVORITES");
        }

        [Fact]
        public void AllProgramsShowsEachCategoryWithItsPrograms()
        {
            using var device = new DeviceSession();
            device.WaitFor("CLASSES BY TIME");
            device.Send("click \"ALL PROGRAMS\"");
            var screen = device.WaitFor("Flexibility & Mobility");
            // The list holds three categories.
            Assert.Contains("#categoryProgramList items=3", screen);
            // \s+ allows any line breaks and indent between dump lines, and \S+ allows any image
            // URL. The check is that Weight Loss has a grid of two programs whose first card is
            // Lean in 21.
            Assert.Matches("\"Weight Loss\"\\s+MvxHorizontalGridView #ProgramsHorizontalGridView items=2\\s+\\[0\\]\\s+ConstraintLayout #programCard\\s+ImageView #imageView image=\\S+\\s+TextView #programCardName \"Lean in 21\"", screen);
        }

        [Fact]
        public void ProgramDetailsSwitchesTabsAndReadMoreOpensTheDescription()
        {
            using var device = new DeviceSession();
            OpenProgram(device, "Yoga 101");
            Assert.Contains("#programDescriptionText \"Yoga 101: a guided program", device.Screen());
            device.Send("click \"Who is this for\"");
            var screen = device.Screen();
            Assert.Contains("\"Anyone new to the practice\"", screen);
            // On the Who is this for tab, the short description must be gone, not just hidden
            // behind it.
            Assert.DoesNotContain("#programDescriptionText", screen);
            device.Send("click \"Description\"");
            device.Send("click \"Read more\"");
            Assert.Contains("#programDescriptionFullText \"Yoga 101: a guided program", device.Screen());
            device.Send("key BACK");
            // BACK closes only the full description and stays on the details page.
            Assert.DoesNotContain("#programDescriptionFullText", device.Screen());
            device.Send("focus goToClassesButton");
        }

        [Fact]
        public void EmailGuideNeedsALinkedUserAndIsSentToTheUsersEmail()
        {
            using var device = new DeviceSession();
            OpenProgram(device, "Yoga 101");
            device.Send("click \"E-mail me the guide\"");
            Assert.Contains("You must activate this channel first", device.WaitFor("acceptMessageText"));
            // The refused request must not reach the backend.
            Assert.Empty(device.ServerState()["GuideEmails"]);

            device.Send("click \"OK\"");
            // OK closes the message and back leaves the details page, so LogIn finds ACTIVATE NOW.
            device.Send("back");
            LogIn(device, "yogafan");
            OpenProgram(device, "Yoga 101");
            device.Send("click \"E-mail me the guide\"");
            Assert.Contains("#acceptStatusText \"SUCCESS\"", device.WaitFor("acceptMessageText"));
            var email = device.ServerState()["GuideEmails"].Single();
            // The e-mail must name Yoga 101's id and go to the linked user's address.
            Assert.Equal(601, (int)email["ProgramId"]);
            Assert.Equal("yogafan@mail.example", (string)email["Email"]);
        }

        [Fact]
        public void ProgramClassesComeInRowsOfFiveAndOpenAClass()
        {
            using var device = new DeviceSession();
            OpenProgram(device, "Lean in 21");
            device.Send("click \"Go to classes\"");
            var screen = device.WaitFor("programClassesTitle");
            // Lean in 21's six classes fill two rows: five in the first and one in the second.
            Assert.Contains("#verticalGridView items=2", screen);
            Assert.Contains("#horizontalGridView items=5", screen);
            Assert.Contains("#horizontalGridView items=1", screen);
            device.Send("click \"Open Meditation Sequence\"");
            Assert.Contains("#classTitleText \"Open Meditation Sequence\"", device.WaitFor("ClassDetailsPage"));
        }
    }
}
