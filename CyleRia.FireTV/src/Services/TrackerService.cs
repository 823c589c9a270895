/*
 * Sends an analytics event to the GalriNixLib tracker after copying its string parameters into the
 * Java-object dictionary that the library takes.
 */
using Android.App;
using Com.Galrinix;
using Java.Lang;
using CyleRia.Core.Contracts.Services;
using System.Collections.Generic;

namespace CyleRia.FireTV.Services
{
    public class TrackerService : ITrackerService
    {
        public void TrackEvent(string eventName, Dictionary<string, string> parameters)
        {
            var javaParameters = new Dictionary<string, Java.Lang.Object>();

            // A null parameter set still sends the event, with an empty dictionary.
            if (parameters != null)
            {
                foreach (KeyValuePair<string, string> entry in parameters)
                {
                    // Each string value becomes a Java.Lang.Object through the binding's implicit
                    // conversion.
                    javaParameters.Add(entry.Key, entry.Value);
                }
            }

            Android.Content.Context context = Application.Context;
            GalriNixLib.Instance.TrackEvent(context, eventName, javaParameters);
        }
    }
}
