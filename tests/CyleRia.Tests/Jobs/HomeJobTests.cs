/*
 * These end-to-end tests start the device program through DeviceSession and wait for text on its
 * screen dump. They drive it with click, key and time commands, then check the dump, the device
 * log and the backend's JSON state. Two tests start a second session on the first one's data
 * directory and API URL, to see what carries over a restart. The Link helper links a user through
 * the backend's HTTP endpoints instead of the app's screens.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CyleRia.Tests.Jobs
{
    // Issue 8: launch, Home, opening from Home, the menu, the message overlay, access kept fresh, attribution events.
    public class HomeJobTests
    {
        /// <summary>
        /// This is the title of the last row in the expected Home order, so tests wait for it as
        /// the sign that Home has loaded.
        /// </summary>
        const string HomeLoaded = "Popular Programs";

        [Fact]
        public void Second_start_with_the_same_data_does_not_register_again_and_keeps_the_sign_in()
        {
            using var first = new DeviceSession();
            first.WaitFor(HomeLoaded);
            // A second registration or sign-in on restart would add to these counts, so they are
            // taken before quitting.
            var sessions = first.ServerState()["Sessions"].Count();
            first.Quit();

            // Passing the same data directory and API URL makes the restart read what the first
            // run stored, against the same backend state.
            using var second = new DeviceSession(first.DataDir, first.ApiUrl);
            second.WaitFor(HomeLoaded);
            var state = second.ServerState();
            Assert.Single(state["Devices"]);
            Assert.Equal(sessions, state["Sessions"].Count());
            // The app-opened event is expected only on a start with fresh data.
            Assert.DoesNotContain("fg_app_opened", second.Log);
        }

        [Fact]
        public void Home_shows_rows_in_the_backends_order_and_the_trial_banner()
        {
            using var device = new DeviceSession();
            var screen = device.WaitFor(HomeLoaded);

            // The quotes make each entry match a whole quoted text in the dump, not part of a
            // longer title. The apostrophe in What’s New is the typographic one and must match
            // exactly.
            var rows = new[] { "\"CLASSES BY TIME\"", "\"CLASSES BY GOAL\"", "\"Top Rated\"", "\"What’s New\"", "\"Audio Classes\"", "\"Popular Programs\"" };
            var at = rows.Select(r => screen.IndexOf(r)).ToList();
            // IndexOf gives -1 for a missing row, which fails the first check. Positions like [10,
            // 40, 25] sort to [10, 25, 40], which differ, so the order check fails. The screen is
            // the failure message.
            Assert.True(at.All(i => i >= 0) && at.SequenceEqual(at.OrderBy(i => i)), screen);
            Assert.Contains("\"Yoga 101\"", screen);
            Assert.Contains("#trialBannerText \"You have 5 days remaining on your trial. Select Activate Now to extend by an additional 15 days.\"", screen);
        }

        [Fact]
        public void A_class_and_a_program_open_from_home_rows()
        {
            using var device = new DeviceSession();
            device.WaitFor(HomeLoaded);

            device.Send("click \"Morning Meditation Flow\"");
            Assert.Contains("#classTitleText \"Morning Meditation Flow\"", device.WaitFor("== ClassDetailsPage =="));
            // BACK must lead to Home again, and waiting for it keeps the next click from hitting
            // the details page.
            device.Send("key BACK");
            device.WaitFor(HomeLoaded);
            device.Send("click \"Yoga 101\"");
            Assert.Contains("\"Yoga 101\"", device.WaitFor("== ProgramDetailsPage =="));
        }

        [Fact]
        public void Menu_selects_an_item_once_and_ignores_reselecting_it()
        {
            using var device = new DeviceSession();
            device.WaitFor(HomeLoaded);

            device.Send("click \"ALL CLASSES\"");
            var screen = device.WaitFor("Search by keyword");
            // A dialog may still cover the page after the search box shows. This polls up to 50 ×
            // 200 ms, about 10 s, so the colour checks run on the settled screen.
            for (var i = 0; i < 50 && screen.Contains("== dialog =="); i++) { System.Threading.Thread.Sleep(200); screen = device.Screen(); }
            Assert.Contains("\"ALL CLASSES\" color=@drawable/yoga_fire_tv_selected_menu_text", screen);
            Assert.Contains("\"HOME\" color=@drawable/yoga_fire_tv_menu_text", screen);
            device.Send("click \"ALL CLASSES\"");
            // Reselecting the current item must leave the dump exactly as it was.
            Assert.Equal(screen, device.Screen());
        }

        [Fact]
        public void Menu_of_a_linked_user_in_trial_has_favorites_and_join_now()
        {
            using var first = new DeviceSession();
            first.WaitFor(HomeLoaded);
            // Quitting after linking makes the second start build its menu from the linked state.
            Link(first, "yogafan");
            first.Quit();

            using var second = new DeviceSession(first.DataDir, first.ApiUrl);
            // Titles are captured in screen order, so Assert.Equal checks both the items and their
            // order.
            var menu = Regex.Matches(second.WaitFor("MY FAVORITES"), "#menuItemTitle \"([^\"]+)\"").Select(m => m.Groups[1].Value);
            Assert.Equal(new[] { "HOME", "ALL CLASSES", "ALL PROGRAMS", "MY FAVORITES", "JOIN NOW", "ABOUT" }, menu);
        }

        [Fact]
        public void Message_overlay_shows_the_flows_message_and_back_closes_it()
        {
            using var device = new DeviceSession();
            device.WaitFor(HomeLoaded);
            device.Send("click \"Morning Meditation Flow\"");
            device.WaitFor("Add to favorites");

            device.Send("click \"Add to favorites\"");
            var screen = device.WaitFor("You must activate this channel to use favorites");
            Assert.Contains("#acceptStatusText \"ERROR\"", screen);
            device.Send("key BACK");
            screen = device.Screen();
            // The overlay's layout leaves the dump on BACK while the class details page stays.
            Assert.DoesNotContain("acceptMessageLayout", screen);
            Assert.Contains("== ClassDetailsPage ==", screen);
        }

        [Fact]
        public void Access_poll_every_five_minutes_brings_the_backends_change_to_home()
        {
            using var device = new DeviceSession();
            // Waiting for the five-day text before linking makes sure the extended-trial text can
            // only come from a later poll.
            device.WaitFor("You have 5 days remaining on your trial");
            Link(device, "yogafan");

            // This advances the device's clock by 300 seconds, the five-minute poll interval,
            // instead of sleeping.
            device.Send("time 300");
            device.WaitFor("days remaining on your extended trial", 15);
        }

        [Fact]
        public void Start_and_home_events_reach_the_attribution_sdk()
        {
            using var device = new DeviceSession();
            device.WaitFor(HomeLoaded);

            Assert.Contains("I/GalriNix: trackEvent fg_app_opened", device.Log);
            Assert.Contains("I/GalriNix: trackEvent fg_view_dashboard", device.Log);
        }

        // Links a user to the device as the website does: the code the app asks for, entered on the code page.
        static void Link(DeviceSession device, string user)
        {
            var state = device.ServerState();
            // The token is that of the latest session belonging to the one registered device.
            var token = (string)state["Sessions"].Last(s => (string)s["DeviceId"] == (string)state["Devices"].Single()["DeviceId"])["Token"];
            using var http = new HttpClient();
            // The backend is asked for the activation code the app would show, and .Result blocks
            // until it arrives.
            var code = (string)JObject.Parse(http.GetStringAsync(device.ApiUrl + "api/ActivationCode?AccessToken=" + token).Result)["ActivationCode"];
            device.Post("activate", new Dictionary<string, string> { ["code"] = code, ["username"] = user, ["password"] = "Stretch123" });
            // The backend's Links map, keyed by device id, must now name the user.
            Assert.Equal(user, (string)device.ServerState()["Links"][(string)state["Devices"].Single()["DeviceId"]]);
        }
    }
}
