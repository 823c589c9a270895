/*
 * Passes each event to every tracker added through AddTracker, in the order they were added, with
 * the same name and parameter dictionary; with no trackers, TrackEvent does nothing.
 */
using System.Collections.Generic;
using CyleRia.Core.Contracts.Services;

namespace CyleRia.Core.Services
{
    public class TrackerServiceAggregator : ITrackerService
    {
        private List<ITrackerService> _trackerServices;

        public TrackerServiceAggregator()
        {
            _trackerServices = new List<ITrackerService>();
        }

        public void TrackEvent(string eventName, Dictionary<string, string> parameters)
        {
            foreach (var tracker in _trackerServices)
            {
                tracker.TrackEvent(eventName, parameters);
            }
        }

        public void AddTracker(ITrackerService tracker)
        {
            _trackerServices.Add(tracker);
        }
    }
}
