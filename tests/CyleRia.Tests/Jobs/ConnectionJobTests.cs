using System;
using System.Threading;
using Xunit;

namespace CyleRia.Tests.Jobs
{
    // Surviving a lost connection: the overlay over the current screen, the player pausing and resuming at its position.
    public class ConnectionJobTests
    {
        [Fact]
        public void NetworkLostDuringPlayback_OverlayShowsPlayerKeepsPosition_ThenBothRecover()
        {
            using var s = new DeviceSession();
            s.WaitFor("Popular Programs");
            s.Send("click \"Morning Meditation Flow\"");
            s.WaitFor("classTitleText");
            s.Send("click playButton");
            s.WaitFor("player=");
            s.Send("key MEDIA_FAST_FORWARD");

            s.Send("network off");
            var screen = s.WaitFor("No internet connection", 20);
            Assert.Contains("== VideoPage ==", screen);
            Assert.Contains("connectionLostLayout", screen);
            Assert.DoesNotContain("player=playing", screen);
            Assert.Contains(" 0:15/", screen);

            s.Send("network on");
            var deadline = DateTime.UtcNow.AddSeconds(30);
            while ((screen = s.Screen()).Contains("connectionLostLayout") && DateTime.UtcNow < deadline) Thread.Sleep(500);
            Assert.DoesNotContain("connectionLostLayout", screen);
            Assert.Contains("== VideoPage ==", screen);
            Assert.Contains(" 0:15/", screen);
        }
    }
}
