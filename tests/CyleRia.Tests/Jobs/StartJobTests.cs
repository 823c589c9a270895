using Xunit;

namespace CyleRia.Tests.Jobs
{
    // Issue 7: the device program starts the app; the device registers and the Home screen shows the menu and the
    // backend's home rows.
    public class StartJobTests
    {
        [Fact]
        public void Start_shows_home_with_menu_and_the_backends_rows()
        {
            using var device = new DeviceSession();
            var screen = device.WaitFor("Yoga 101");

            foreach (var item in new[] { "\"HOME\"", "\"ALL CLASSES\"", "\"ALL PROGRAMS\"", "\"ACTIVATE NOW\"", "\"ABOUT\"" })
                Assert.Contains(item, screen);
            Assert.Contains("\"Top Rated\"", screen);
            Assert.Contains("\"Morning Meditation Flow\"", screen);
            Assert.Contains("image=https://media-storage.stretchstudio.example/media/Protected/classes/1049/thumb.jpg", screen);
            Assert.Single(device.ServerState()["Devices"]);
        }
    }
}
