// Stands in for the attribution SDK's Java classes (com.galrinix.*) that the binding Com.Galrinix calls through JNI:
// GalriNixLib (init, start/stop tracking, events), AFDeepLinkManager, Foreground, AFEvent and its event classes, MandatoryFields.
using System;
using System.Collections.Generic;
using Java.Interop;

namespace CyleRia.Stubs.Galrinix.Sdk
{
    /// <summary>
    /// GetInstance returns one static GalriNixLib, which forwards init, start and stop tracking and
    /// each tracked event to AttributionRecorder, ignoring the context and listener arguments, and
    /// keeps the host name, prefix and customer id in fields; its UID is a GUID made once for that
    /// instance. AFDeepLinkManager only collects the intents it is given. AFEvent and its
    /// subclasses only hold the values set on them: setting Params to null stores an empty map
    /// instead, and BackgroundEvent's Body is null when no parameters are set.
    /// </summary>
    [JavaStandIn("com/galrinix/GalriNixLib")]
    public class GalriNixLib
    {
        static readonly GalriNixLib instance = new GalriNixLib();
        readonly string uid = Guid.NewGuid().ToString("N");
        string customerUserId;

        public static GalriNixLib GetInstance() => instance;

        object conversionListener;
        string hostPrefix = "", hostName = "galrinix.com";

        public GalriNixLib Init(string devKey, object conversionListener) => Init(devKey, conversionListener, null);

        public GalriNixLib Init(string devKey, object conversionListener, object context)
        {
            this.conversionListener = conversionListener;
            AttributionRecorder.Init(devKey);
            return this;
        }

        public void StartTracking(object context) => StartTracking(context, null);
        public void StartTracking(object context, string devKey) => AttributionRecorder.Start(devKey);
        public void StartTracking(object context, string devKey, object requestListener) => StartTracking(context, devKey);
        public void StopTracking(bool stopped, object context) => AttributionRecorder.Stop(stopped);
        public bool IsTrackingStopped() => AttributionRecorder.TrackingStopped;

        public void TrackEvent(object context, string eventName, IDictionary<object, object> values) => AttributionRecorder.Event(eventName, values);
        public void TrackEvent(object context, string eventName, IDictionary<object, object> values, object requestListener) => TrackEvent(context, eventName, values);

        public string GetHostName() => hostName;
        public void SetHostName(string value) => hostName = value;
        public string GetHostPrefix() => hostPrefix;
        public void SetHost(string prefix, string name) { hostPrefix = prefix ?? ""; hostName = name; }
        public void SetCustomerUserId(string id) { customerUserId = id; AttributionRecorder.Log("customerUserId=" + id); }
        public string GetGalriNixUID(object context) => uid;
    }

    [JavaStandIn("com/galrinix/AFDeepLinkManager")]
    public class AFDeepLinkManager
    {
        static readonly AFDeepLinkManager instance = new AFDeepLinkManager();
        public static object trampolineUri;
        public static string[] ı;
        public readonly List<object> Intents = new List<object>();

        public static AFDeepLinkManager GetInstance() => instance;
        public void CollectIntentsFromActivities(object intent) { lock (Intents) Intents.Add(intent); }
    }

    [JavaStandIn("com/galrinix/Foreground")]
    public class Foreground
    {
        public static long CHECK_DELAY = 500;
        public static object listener;
    }

    // An event sent to the attribution server: its key, parameters, body and address.
    [JavaStandIn("com/galrinix/AFEvent")]
    public class AFEvent
    {
        public string Ɩ;
        public object ǃ;
        public int ɨ;
        object context;
        bool encrypt;
        string key, url;
        byte[] body;
        IDictionary<object, object> parameters = new JavaHashMap();

        public AFEvent() { }
        public AFEvent(string key, object encrypt, object context) { this.key = key; this.encrypt = encrypt is true; this.context = context; }

        public bool IsEncrypt() => encrypt;
        public string AddChannel(string channel) => channel == null ? key : key + "_" + channel;
        public object Context() => context;
        public AFEvent Context(object value) { context = value; return this; }
        public object Intent() => ǃ;
        public string Key() => key;
        public AFEvent Key(string value) { key = value; return this; }
        public IDictionary<object, object> Params() => parameters;
        public AFEvent Params(IDictionary<object, object> value) { parameters = value ?? new JavaHashMap(); return this; }
        public AFEvent Post(byte[] value) { body = value; return this; }
        public string UrlString() => url;
        public AFEvent UrlString(string value) { url = value; return this; }
        public AFEvent WeakContext() => this;
    }

    [JavaStandIn("com/galrinix/internal/model/event/BackgroundEvent")]
    public class BackgroundEvent : AFEvent
    {
        bool stopped;
        public virtual string Body() => Params().Count == 0 ? null : Params().ToString();
        public bool ProxyMode() => false;
        public bool ReadResponse() => true;
        public bool TrackingStopped() => stopped;
        public BackgroundEvent TrackingStopped(bool value) { stopped = value; return this; }
    }

    [JavaStandIn("com/galrinix/internal/model/event/ProxyEvent")]
    public class ProxyEvent : BackgroundEvent
    {
        string body;
        public override string Body() => body;
        public BackgroundEvent Body(string value) { body = value; return this; }
    }

    [JavaStandIn("com/galrinix/internal/model/event/Purchase")] public class Purchase : BackgroundEvent { }
    [JavaStandIn("com/galrinix/internal/model/event/SdkServices")] public class SdkServices : Purchase { }
    [JavaStandIn("com/galrinix/internal/model/event/Stats")] public class Stats : BackgroundEvent { }
    [JavaStandIn("com/galrinix/internal/model/event/UninstallTokenEvent")] public class UninstallTokenEvent : BackgroundEvent { }
    [JavaStandIn("com/galrinix/internal/model/event/AdRevenue")] public class AdRevenue : AFEvent { }
    [JavaStandIn("com/galrinix/internal/model/event/Attr")] public class Attr : AFEvent { }
    [JavaStandIn("com/galrinix/internal/model/event/BackgroundReferrerLaunch")] public class BackgroundReferrerLaunch : AFEvent { }
    [JavaStandIn("com/galrinix/internal/model/event/CachedEvent")] public class CachedEvent : AFEvent { }
    [JavaStandIn("com/galrinix/internal/model/event/InAppEvent")] public class InAppEvent : AFEvent { }
    [JavaStandIn("com/galrinix/internal/model/event/Launch")] public class Launch : AFEvent { }
    [JavaStandIn("com/galrinix/internal/referrer/MandatoryFields")] public class MandatoryFields : JavaHashMap { }
}
