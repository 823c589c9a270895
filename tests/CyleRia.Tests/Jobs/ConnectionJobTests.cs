/*
 * Cuts and restores the device's network during playback, and checks the overlay and player state
 * on the printed screen. Position parses the player's m:ss so positions before and after the
 * outage can be compared.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace CyleRia.Tests.Jobs
{
    // Surviving a lost connection: the overlay over the current screen, the player pausing and resuming at its position.
    public class ConnectionJobTests
    {
        /// <summary>
        /// For example, "player=paused 0:18/" with state paused gives 18 seconds. The test fails if
        /// no player in that state is shown.
        /// </summary>
        static TimeSpan Position(string screen, string state)
        {
            var m = Regex.Match(screen, $"player={state} (\\d+):(\\d\\d)/");
            Assert.True(m.Success, $"no {state} player on screen:\n{screen}");
            return new TimeSpan(0, int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value));
        }

        [Fact]
        public void NetworkLostDuringPlayback_OverlayShowsPlayerPauses_ThenBothRecoverAtThePosition()
        {
            using var s = new DeviceSession();
            s.WaitFor("Popular Programs");
            s.Send("click \"Morning Meditation Flow\"");
            s.WaitFor("classTitleText");
            s.Send("click playButton");
            s.WaitFor("player=playing");
            s.Send("key MEDIA_FAST_FORWARD");

            s.Send("network off");
            var screen = s.WaitFor("No internet connection", 20);
            Assert.Contains("== VideoPage ==", screen);
            Assert.Contains("connectionLostLayout", screen);
            var paused = Position(s.WaitFor("player=paused", 5), "paused");
            // The fast forward sent before the cut put playback at least 15 s in.
            Assert.True(paused >= TimeSpan.FromSeconds(15), screen);

            s.Send("network on");
            var deadline = DateTime.UtcNow.AddSeconds(30);
            while ((screen = s.Screen()).Contains("connectionLostLayout") && DateTime.UtcNow < deadline) Thread.Sleep(500);
            Assert.DoesNotContain("connectionLostLayout", screen);
            var resumed = Position(s.WaitFor("player=playing", 10), "playing");
            // Playback must resume at the paused position or at most 5 s past it.
            Assert.InRange(resumed, paused, paused + TimeSpan.FromSeconds(5));
        }
    }
}
