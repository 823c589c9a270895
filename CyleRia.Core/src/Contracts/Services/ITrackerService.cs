/*
 * Records a named analytics event with optional string key-value parameters, null by default.
 */
using System.Collections.Generic;

namespace CyleRia.Core.Contracts.Services
{
    public interface ITrackerService
    {
        void TrackEvent(string eventName, Dictionary<string, string> parameters = null);
    }
}
