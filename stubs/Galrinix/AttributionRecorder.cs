// Stands in for the attribution service's record of what the app sent: the dev key, tracking started, each event with
// its values (queried by tests; each entry is also written to the device log).
using System.Collections.Generic;
using System.Linq;

namespace CyleRia.Stubs.Galrinix
{
    public sealed class AttributionEvent
    {
        public AttributionEvent(string name, IReadOnlyDictionary<string, string> values) { Name = name; Values = values; }
        public string Name { get; }
        public IReadOnlyDictionary<string, string> Values { get; }
        public override string ToString() => Name + " {" + string.Join(", ", Values.Select(v => v.Key + "=" + (v.Value ?? "null"))) + "}";
    }

    public static class AttributionRecorder
    {
        static readonly object gate = new object();
        static readonly List<AttributionEvent> events = new List<AttributionEvent>();

        public static string DevKey { get; private set; }
        public static bool TrackingStarted { get; private set; }
        public static bool TrackingStopped { get; private set; }

        public static IReadOnlyList<AttributionEvent> Events { get { lock (gate) return events.ToList(); } }

        internal static void Init(string devKey) { DevKey = devKey; Log("init devKey=" + devKey); }

        internal static void Start(string devKey)
        {
            if (devKey != null) DevKey = devKey;
            TrackingStarted = true;
            TrackingStopped = false;
            Log("startTracking devKey=" + DevKey);
        }

        internal static void Stop(bool stopped) { TrackingStopped = stopped; Log("stopTracking " + stopped); }

        internal static void Event(string name, IDictionary<object, object> values)
        {
            var e = new AttributionEvent(name, (values ?? new Dictionary<object, object>()).ToDictionary(v => v.Key.ToString(), v => v.Value?.ToString()));
            lock (gate) events.Add(e);
            Log((TrackingStopped ? "trackEvent dropped (tracking stopped) " : "trackEvent ") + e);
        }

        public static void Clear() { lock (gate) events.Clear(); }

        internal static void Log(string message) => Android.Util.Log.I("GalriNix", message);
    }
}
