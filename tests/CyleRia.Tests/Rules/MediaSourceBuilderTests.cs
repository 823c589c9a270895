using Com.Google.Android.Exoplayer2.Source;
using CyleRia.FireTV.Helpers;
using Xunit;

namespace CyleRia.Tests.Rules
{
    // The player's choice of stream kind from the class's address (MediaSourceBuilder's MIME rule): the backend's
    // "(format=m3u8-aapl)" manifests must play as HLS, the rest by extension, unknown ones as progressive media.
    [Collection("App statics")]
    public class MediaSourceBuilderTests
    {
        [Theory]
        [InlineData("https://media.example/stream/1049/manifest(format=m3u8-aapl)", "hls")]
        [InlineData("https://media.example/video/1049.m3u8", "hls")]
        [InlineData("https://media.example/video/1049.mpd", "dash")]
        [InlineData("https://media.example/video/1049.ism/manifest", "smoothstreaming")]
        [InlineData("https://media.example/download/1039.mp3", "progressive")]
        public void BuildMediaSource_PicksTheStreamKindFromTheAddress(string address, string kind)
        {
            if (Android.App.Application.Context == null) new Android.App.Application();
            var source = (MediaSourceStandIn)new MediaSourceBuilder().BuildMediaSource(Android.Net.Uri.Parse(address));
            Assert.Equal(kind, source.Kind);
            Assert.Equal(address, source.Uri.ToString());
        }
    }
}
