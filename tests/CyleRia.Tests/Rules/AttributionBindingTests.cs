using System.Collections.Generic;
using System.Linq;
using Com.Galrinix;
using CyleRia.Stubs.Galrinix;
using Xunit;

namespace CyleRia.Tests.Rules
{
    // Issue 5: the app's attribution calls run through the binding (GalriNixLib -> invoker -> JniPeerMembers) to the
    // stand-in SDK, which records them. Until the app builds, TrackEvent is called as Services/TrackerService.cs does.
    public class AttributionBindingTests
    {
        [Fact]
        public void TrackEvent_through_the_binding_is_recorded_with_its_values()
        {
            GalriNixLib.Instance.Init("TEST_DEV_KEY", null, Android.App.Application.Context);
            GalriNixLib.Instance.StartTracking(Android.App.Application.Context, "TEST_DEV_KEY");

            var parameters = new Dictionary<string, string> { ["classes_name"] = "Yoga 1", ["program_name"] = null };
            var javaObject = new Dictionary<string, Java.Lang.Object>();
            foreach (KeyValuePair<string, string> entry in parameters)
                javaObject.Add(entry.Key, entry.Value);
            GalriNixLib.Instance.TrackEvent(Android.App.Application.Context, "af_classes_playvideo", javaObject);

            var recorded = AttributionRecorder.Events.Last(e => e.Name == "af_classes_playvideo");
            Assert.Equal("Yoga 1", recorded.Values["classes_name"]);
            Assert.True(recorded.Values.ContainsKey("program_name"));
            Assert.Null(recorded.Values["program_name"]);
            Assert.Equal("TEST_DEV_KEY", AttributionRecorder.DevKey);
            Assert.True(AttributionRecorder.TrackingStarted);
            Assert.False(GalriNixLib.Instance.IsTrackingStopped);
        }
    }
}
