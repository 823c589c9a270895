/*
 * Drives the All classes page and Home's shortcuts, and checks the cards, totals and filter
 * summaries the device prints. The lists reload after a command has returned, so every check of a
 * changed list goes through Until. Until polls the screen until the expected text shows and the
 * loading cover is gone. Names and Summary use regular expressions to pull card titles and a
 * filter's summary out of the printed screen.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace CyleRia.Tests.Jobs
{
    // Browsing, sorting, filtering and searching all classes, and Home's time and goal shortcuts, as a viewer with a
    // remote does them.
    public class ClassesJobTests
    {
        // Polls the screen until it shows the text and the loading cover has closed (the list reloads after the command
        // has returned).
        static string Until(DeviceSession s, string text, int seconds = 30) => Until(s, sc => sc.Contains(text), text, seconds);

        /// <summary>
        /// Checks every 300 ms until the predicate holds on a screen without #loadingCover, or
        /// until the time runs out. The assert then re-tests the last screen, so a timeout fails
        /// with that screen in the message.
        /// </summary>
        static string Until(DeviceSession s, Func<string, bool> shows, string what, int seconds = 30)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            string screen;
            Func<string, bool> ready = sc => shows(sc) && !sc.Contains("#loadingCover");
            while (!ready(screen = s.Screen()) && DateTime.UtcNow < end) Thread.Sleep(300);
            Assert.True(ready(screen), $"screen never showed {what} without the loading cover\n{screen}");
            return screen;
        }

        // Home is up and its loading cover has closed.
        static DeviceSession StartOnHome(DeviceSession s)
        {
            // Top Rated is a Home section; seeing it without the cover means Home has loaded.
            Until(s, "Top Rated");
            return s;
        }

        static string OpenAllClasses(DeviceSession s)
        {
            s.Send("click \"ALL CLASSES\"");
            return Until(s, "#classCardName");
        }

        /// <summary>
        /// Returns all card titles in screen order; duplicates are kept.
        /// </summary>
        static string[] Names(string screen) =>
            Regex.Matches(screen, "#classCardName \"([^\"]*)\"").Select(m => m.Groups[1].Value).ToArray();

        // The summary line that follows a filter's button on All classes.
        static string Summary(string screen, string button) =>
            Regex.Match(screen.Substring(screen.IndexOf(button)), "#FilterOptionItemTextView \"([^\"]*)\"").Groups[1].Value;

        [Fact]
        public void AllClasses_ShowsPagesInRowsOfFour_AndLoadsMoreAtTheLastRow()
        {
            using var s = StartOnHome(new DeviceSession());
            var screen = OpenAllClasses(s);
            // The first page shows 20 of the 50 classes, in five rows of four.
            Assert.Contains("#totalClassesText \"50\"", screen);
            Assert.Contains("#allclasses_list items=5", screen);
            Assert.Equal(5, Regex.Matches(screen, "#horizontalGridView items=4").Count);
            Assert.Equal(20, Names(screen).Length);

            s.Send("focus classCard#0");
            // Four presses move focus from the first row to the fifth and last loaded row, which
            // loads the next page: ten rows and 40 titles.
            for (var i = 0; i < 4; i++) s.Send("key DPAD_DOWN");
            screen = Until(s, "#allclasses_list items=10");
            Assert.Equal(40, Names(screen).Length);
        }

        [Fact]
        public void Sort_MostRecent_ReordersTheList_AndComesBackOnTheNextStart()
        {
            using var s = StartOnHome(new DeviceSession());
            var popularFirst = Names(OpenAllClasses(s))[0];
            s.Send("click \"Most recent\"");
            // Waits until the first title differs from the first one in popular order. The
            // is-pattern fails on an empty list, where FirstOrDefault gives null.
            var recentFirst = Names(Until(s, sc => Names(sc).FirstOrDefault() is string n && n != popularFirst, "a reordered list"))[0];

            s.Quit();
            // A new device program on the same data folder and server must open All classes with
            // the saved sort.
            using var again = StartOnHome(new DeviceSession(s.DataDir, s.ApiUrl));
            Assert.Equal(recentFirst, Names(OpenAllClasses(again))[0]);
        }

        [Fact]
        public void Filters_EachScreenNarrowsTheList_ClearAndClearAllUndoIt()
        {
            using var s = StartOnHome(new DeviceSession());
            OpenAllClasses(s);

            s.Send("click \"Length\"");
            s.WaitFor("Minimum");
            s.Send("click lengthBoundText#1");                                 // minimum 10 mins
            s.Send("click lengthBoundText#8");                                 // maximum 5 mins: refused
            Assert.Contains("Maximum length can't be lower than minimum", s.Screen());
            s.Send("click lengthBoundText#12");                                // maximum 30 mins
            s.Send("click lengthBoundText#12");                                // no maximum: the minimum stays
            s.Send("click lengthBoundText#12");                                // maximum 30 mins again
            s.Send("back");
            // With 10 to 30 minutes set, 22 classes remain, and every listed length lies in that
            // range.
            var screen = Until(s, "#totalClassesText \"22\"");
            Assert.Contains("from 10 min — till 30 min", screen);
            Assert.All(Regex.Matches(screen, "#classCardLength \"(\\d+) min\"").Select(m => int.Parse(m.Groups[1].Value)),
                       len => Assert.InRange(len, 10, 30));

            s.Send("click \"Level\"");
            s.Send("click \"Beginner\"");
            s.Send("back");
            Assert.Equal("Beginner", Summary(Until(s, "#FilterOptionItemTextView \"Beginner\""), "#filterLevelButton"));

            s.Send("click \"Level\"");
            s.Send("click filterClearButton");
            s.Send("back");
            // Clearing Level alone restores (All) there and keeps the length filter, so the total
            // is still 22.
            Assert.Equal("(All)", Summary(Until(s, "#totalClassesText \"22\""), "#filterLevelButton"));

            s.Send("click \"Style\"");
            s.Send("click \"Hatha\"");
            s.Send("click \"Meditation\"");
            s.Send("click \"Yin Yoga\"");
            s.Send("back");
            // With several styles chosen, the screen shows "(and more...)", while the captured
            // summary is Meditation.
            screen = Until(s, "(and more...)");
            Assert.Equal("Meditation", Summary(screen, "#filterStyleButton"));

            s.Send("click \"Intensity\"");
            s.Send("click \"Ahhhhhh\"");
            s.Send("back");
            Assert.Equal("Ahhhhhh", Summary(Until(s, "#FilterOptionItemTextView \"Ahhhhhh\""), "#filterIntensityButton"));

            s.Send("click \"Focus\"");
            s.Send("click \"Body Areas\"");
            s.Send("click \"Yoga for Back Pain\"");
            s.Send("back");
            Until(s, "#FilterOptionItemTextView \"Yoga for Back Pain\"");

            s.Send("click \"Teacher\"");
            s.WaitFor("https://media.example/Portals/0/teachers/anna-lind.jpg");
            s.Send("click teacherOption#0");
            s.Send("back");
            // Level, style, intensity, focus and Anna Lind together match no class.
            screen = Until(s, "No classes match your selection.");
            Assert.Equal("Anna Lind", Summary(screen, "#filterTeacherButton"));

            s.Send("click \"Clear all\"");
            screen = Until(s, "#totalClassesText \"50\"");
            // Clear all resets length to " —" and five filter summaries to (All), and the total is
            // 50 again.
            Assert.Contains("#filterLengthText \" —\"", screen);
            Assert.Equal(5, Regex.Matches(screen, "#FilterOptionItemTextView \"\\(All\\)\"").Count);
        }

        [Fact]
        public void KeywordSearch_LeavingTheBoxSearches_ClearingItShowsAllAgain()
        {
            using var s = StartOnHome(new DeviceSession());
            OpenAllClasses(s);
            s.Send("click \"Level\"");
            s.Send("back");                                                    // closed without a change: no event
            s.Send("click \"Level\"");
            s.Send("click \"Beginner\"");
            s.Send("back");
            Until(s, "#FilterOptionItemTextView \"Beginner\"");

            // Typing alone does not search; moving focus off the box does.
            s.Send("type classes_keyword_search_text Hatha");
            s.Send("focus sortMostPopularButton");
            var screen = Until(s, sc => Names(sc).Length > 0 && Names(sc).All(n => n.Contains("Hatha")), "Hatha classes only");
            Assert.Equal("(All)", Summary(screen, "#filterLevelButton"));                 // keyword mode drops the filters

            s.Send("type classes_keyword_search_text \"\"");
            s.Send("focus sortMostPopularButton");
            Until(s, "#totalClassesText \"50\"");
            // Only one filter change took place (Beginner), so exactly one filter event appears in
            // the log; the keyword search and its clearing add none.
            Assert.Single(Regex.Matches(s.Log, "trackEvent fg_classes_filter"));
        }

        [Fact]
        public void HomeShortcuts_TimeAndGoal_OpenAllClassesFilteredByThem()
        {
            using var s = StartOnHome(new DeviceSession());
            s.Send("click \"20-30 mins\"");
            // The 20-30 mins shortcut opens All classes with that length range, so every listed
            // length is between 20 and 30.
            var screen = Until(s, "from 20 min — till 30 min");
            Assert.All(Regex.Matches(screen, "#classCardLength \"(\\d+) min\"").Select(m => int.Parse(m.Groups[1].Value)),
                       len => Assert.InRange(len, 20, 30));

            s.Send("click \"HOME\"");
            Until(s, "Lose Weight");
            s.Send("click \"Lose Weight\"");
            // The goal shortcut sets the Yoga for Weight Loss focus, leaves length unset, and the
            // total shown is not 50.
            screen = Until(s, "#FilterOptionItemTextView \"Yoga for Weight Loss\"");
            Assert.Contains("#filterLengthText \" —\"", screen);
            Assert.DoesNotContain("#totalClassesText \"50\"", screen);
        }
    }
}
