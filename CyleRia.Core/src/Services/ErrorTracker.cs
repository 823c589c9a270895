/*
 * Sends exceptions, or messages wrapped in new exceptions, to App Center Crashes with an attached
 * property dictionary that starts empty and that nothing in this class fills.
 */
using System;
using System.Collections.Generic;
using Microsoft.AppCenter.Crashes;

namespace CyleRia.Core.Services
{
    public class ErrorTracker : IErrorTracker
    {
        private Dictionary<string, string> snapshotParams;

        public ErrorTracker()
        {
            snapshotParams = new Dictionary<string, string>();
        }

        public void TrackError(Exception exception)
        {
            Crashes.TrackError(exception, snapshotParams);
        }

        public void TrackError(string error)
        {
            Crashes.TrackError(new Exception(error), snapshotParams);
        }
    }
}
