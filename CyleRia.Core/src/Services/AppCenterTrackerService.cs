/*
 * Fulfils the tracking contract by passing each event name and its string parameters straight to
 * App Center Analytics.
 */
using System.Collections.Generic;
using Microsoft.AppCenter.Analytics;
using CyleRia.Core.Contracts.Services;

namespace CyleRia.Core.Services
{
    public class AppCenterTrackerService : ITrackerService
    {
        public void TrackEvent(string eventName, Dictionary<string, string> parameters)
        {
            Analytics.TrackEvent(eventName, parameters);
        }
    }
}
