using System.Collections.Generic;
using System.Linq;
using Com.Galrinix;
using CyleRia.Core.BusinessLogic.Services;
using CyleRia.Core.Contracts.Services;
using CyleRia.FireTV.Services;
using CyleRia.Stubs.Galrinix;
using Microsoft.AppCenter.Analytics;
using Unity;
using Xunit;

namespace CyleRia.Tests.Rules
{
    // Issue 5/8: an event tracked through the app's wiring (App registers its TrackerService, IOContainer wraps it in
    // the aggregator with App Center) runs through the binding (GalriNixLib -> invoker -> JniPeerMembers) to the
    // stand-in SDK, which records it, and reaches App Center.
    [Collection("App statics")]
    public class AttributionBindingTests
    {
        [Fact]
        public void Tracked_event_reaches_the_sdk_through_the_binding_and_app_center()
        {
            GalriNixLib.Instance.Init("TEST_DEV_KEY", null, Android.App.Application.Context);
            GalriNixLib.Instance.StartTracking(Android.App.Application.Context, "TEST_DEV_KEY");
            var container = new UnityContainer();
            container.RegisterSingleton<ITrackerService, TrackerService>();
            new IOContainer(container).RegisterTypes();

            var parameters = new Dictionary<string, string> { ["classes_name"] = "Yoga 1", ["program_name"] = null };
            IOContainer.Container.Resolve<ITrackerService>().TrackEvent("af_classes_playvideo", parameters);

            var recorded = AttributionRecorder.Events.Last(e => e.Name == "af_classes_playvideo");
            Assert.Equal("Yoga 1", recorded.Values["classes_name"]);
            Assert.True(recorded.Values.ContainsKey("program_name"));
            Assert.Null(recorded.Values["program_name"]);
            Assert.Equal("TEST_DEV_KEY", AttributionRecorder.DevKey);
            Assert.True(AttributionRecorder.TrackingStarted);
            Assert.False(GalriNixLib.Instance.IsTrackingStopped);
            lock (Analytics.Events)
                Assert.Contains(Analytics.Events, e => e.name == "af_classes_playvideo" && e.properties["classes_name"] == "Yoga 1");
        }
    }
}
