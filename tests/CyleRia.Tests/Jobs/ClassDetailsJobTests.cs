using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace CyleRia.Tests.Jobs
{
    // Jobs of class details, favourites and the player (issue 10), driven from Home's "Morning Meditation Flow" card
    // (class 1049, favourite key 2049 in the seed).
    public class ClassDetailsJobTests
    {
        const string Class = "Morning Meditation Flow";

        static string OpenClass(DeviceSession s, string name = Class)
        {
            s.Retry($"click \"{name}\"");
            s.WaitFor("Related classes");
            return s.Screen();
        }

        // Links the device to a seeded user as the website would (code from ACTIVATE NOW > Activation code) and starts
        // the app again on the same data, as the user would after linking.
        static DeviceSession Linked(DeviceSession first, string user)
        {
            first.Retry("click \"ACTIVATE NOW\"");
            first.Send("click activateCodeButton");
            Match code = null;
            // Polls the screen up to 50 times, 200 ms apart (about 10 seconds), assigning each
            // match to code until one succeeds. If none succeeds, code holds a failed match whose
            // group value is empty.
            for (var i = 0; i < 50 && !(code = Regex.Match(first.Screen(), "#activationCodeText \"(\\w+)\"")).Success; i++) Thread.Sleep(200);
            // The backend's reply must contain "activated" for the link to count.
            Assert.Contains("activated", first.Post("activate", new Dictionary<string, string> { ["code"] = code.Groups[1].Value, ["username"] = user, ["password"] = "Stretch123" }));
            first.Quit();
            // The new session starts the device again on the same data folder and server, so the
            // link is read at startup. The using statements dispose it before first, and disposing
            // first then ends the backend.
            return new DeviceSession(first.DataDir, first.ApiUrl);
        }

        /// <summary>
        /// A missing Favorites entry, or a missing user within it, yields an empty array instead of
        /// null, so Assert.Empty works before and after any favouriting.
        /// </summary>
        static string[] Favorites(DeviceSession s, string user) => s.ServerState()["Favorites"]?[user]?.Select(x => (string)x).ToArray() ?? new string[0];

        [Fact]
        public void ClassDetails_ShowsTheClassFromTheBackendWithRelatedClasses()
        {
            using var s = new DeviceSession();
            var screen = OpenClass(s);
            Assert.Contains("== ClassDetailsPage ==", screen);
            // Every field shows the seeded class, and items=3 is the size of the related-classes
            // list.
            foreach (var text in new[] { $"#classTitleText \"{Class}\"", "#classTeacherText \"Anna Lind\"", "#classLengthText \"35 min\"",
                "#classLevelText \"Beginner\"", "#classIntensityText \"Ahhhhhh\"", "#classRatingImage image=@drawable/ic_star_5",
                "\"A 35-minute meditation class with Anna Lind.\"", "#horizontalClassesList items=3", "\"Evening Vinyasa Flow Stretch\"" })
                Assert.Contains(text, screen);
            Assert.Matches("#popularClassImage image=https://\\S+/thumb.jpg", screen);
        }

        [Fact]
        public void Favorite_WithoutLinkedUser_ShowsTheActivationMessage()
        {
            using var s = new DeviceSession();
            OpenClass(s);
            s.Retry("click addFavoriteButton");
            s.WaitFor("You must activate this channel to use favorites");
            // Without a linked user, no favourite reaches the backend.
            Assert.Empty(s.ServerState()["Favorites"]);
        }

        [Fact]
        public void Favorite_LinkedUser_AddsAndRemovesTheClassAtTheBackend()
        {
            using var first = new DeviceSession();
            using var s = Linked(first, "yogafan");
            OpenClass(s);
            s.Retry("click addFavoriteButton");
            s.WaitFor("Remove from favorites");
            // The backend stores the class under its favourite key, 2049, not under its class
            // number, 1049.
            Assert.Equal(new[] { "2049" }, Favorites(s, "yogafan"));
            s.Retry("click removeFavoriteButton");
            s.WaitFor("Add to favorites");
            Assert.Empty(Favorites(s, "yogafan"));
        }

        [Fact]
        public void MyFavorites_ListsTheFavouritesAndDropsOneUnfavouritedFromThere()
        {
            using var first = new DeviceSession();
            using var s = Linked(first, "yogafan");
            OpenClass(s);
            s.Retry("click addFavoriteButton");
            s.WaitFor("Remove from favorites");
            s.Send("back");
            s.Retry("click \"MY FAVORITES\"");
            // Focusing a card is retried until the favourites list has loaded.
            s.Retry("focus classCard");
            var list = s.Screen();
            Assert.Contains($"#classCardName \"{Class}\"", list);
            // favTotalClassesText counts the favourites listed, here one.
            Assert.Contains("#favTotalClassesText \"1\"", list);
            s.Retry("click classCard");
            s.WaitFor("Related classes");
            s.Retry("click removeFavoriteButton");
            s.WaitFor("Add to favorites");
            s.Send("back");
            // Removing the favourite on the details page leaves the list empty after going back,
            // and the backend drops it too.
            var after = s.WaitFor("No favorite classes match your selection.");
            Assert.DoesNotContain("#classCardName", after);
            Assert.Empty(Favorites(s, "yogafan"));
        }

        [Fact]
        public void Play_OpensThePlayerOnTheStreamAndTheRemoteKeysActOnIt()
        {
            using var s = new DeviceSession();
            OpenClass(s);
            s.Retry("click playButton");
            s.WaitFor("player=playing 0:0");
            s.Send("key MEDIA_PLAY_PAUSE");
            // The player line gives state, position as m:ss, duration, stream kind and URL; class
            // 1049 plays its HLS manifest.
            var paused = Regex.Match(s.Screen(), @"player=paused (\d+):(\d\d)/30:00 hls https://media.example/stream/1049/manifest\(format=m3u8-aapl\)");
            Assert.True(paused.Success, s.Screen());
            // Converts the position to seconds, e.g. 0:03 gives 3.
            var at = int.Parse(paused.Groups[1].Value) * 60 + int.Parse(paused.Groups[2].Value);
            // Formats seconds the way the player prints them, e.g. 75 gives "player=paused 1:15/".
            string Pos(int sec) => $"player=paused {sec / 60}:{sec % 60:00}/";
            s.Send("key MEDIA_FAST_FORWARD");
            // While paused, fast forward moves 15 s ahead and rewind moves 5 s back. With at = 3,
            // the screen shows 0:18 and then 0:13.
            Assert.Contains(Pos(at + 15), s.Screen());
            s.Send("key MEDIA_REWIND");
            Assert.Contains(Pos(at + 10), s.Screen());
            s.Send("back");
            Assert.Contains("== ClassDetailsPage ==", s.Screen());
            // Leaving the player must release ExoPlayer, whose message appears in the device's
            // error output collected in Log.
            Assert.Contains("I/ExoPlayer: release", s.Log);
            // An audio class plays its download address.
            s.Send("back");
            OpenClass(s, "Gentle Strengthen & Tone Session");
            s.Retry("click playButton");
            // This class plays as a progressive .mp3 download rather than as HLS.
            s.WaitFor("player=playing 0:00/30:00 progressive https://media.example/download/1039.mp3");
        }

        [Fact]
        public void Play_DisabledClass_ShowsTheAccessMessageInsteadOfPlaying()
        {
            using var first = new DeviceSession();
            // For pastuser the class is disabled, so Play shows the trial message and VideoPage
            // never opens.
            using var s = Linked(first, "pastuser");
            OpenClass(s);
            s.Retry("click playButton");
            var screen = s.WaitFor("No Access. Your trial has expired you have to purchase a subscription for full access.");
            Assert.DoesNotContain("== VideoPage ==", screen);
        }

        [Fact]
        public void Preview_PlaysThePreviewStream()
        {
            using var s = new DeviceSession();
            OpenClass(s);
            s.Retry("click previewButton");
            // Preview plays the class's preview manifest from 0:00 of 30:00.
            s.WaitFor("player=playing 0:00/30:00 hls https://media.example/preview/1049/manifest(format=m3u8-aapl)");
        }
    }
}
