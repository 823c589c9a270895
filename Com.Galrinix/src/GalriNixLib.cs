/*
 * Managed face of the Java class com/galrinix/GalriNixLib. Instance calls the static Java
 * getInstance and wraps the object it returns. Every other member is abstract, and its Register
 * attribute maps it to a Java method name and JNI signature. The members cover configuration
 * setters (host, IDs, collection switches, sharing filters, log level), Init and listener
 * registration, and calls that report sessions, events, purchases, ad revenue and deep links. Most
 * of these take an Android Context. The listener interfaces and the enum wrappers
 * AFLogger.LogLevel and GalriNixProperties.EmailsCryptType are the other binding types these
 * signatures accept.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galrinix {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']"
	[global::Android.Runtime.Register ("com/galrinix/GalriNixLib", DoNotGenerateAcw=true)]
	public abstract class GalriNixLib : global::Java.Lang.Object {
		/// <summary>
		/// Keyed by the JNI class name; the static getInstance call and the class handle below both
		/// resolve through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/galrinix/GalriNixLib", typeof (GalriNixLib));

		/// <summary>
		/// Raw handle of the JNI class reference held by _members; internal, so other code in this
		/// assembly can reach the class handle.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Same handle as class_ref; together with ThresholdType it tells the binding runtime which
		/// Java class this managed type stands for when it dispatches calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used to wrap a Java object that already exists; the class is abstract, so a managed
		/// GalriNixLib exists only as a subclass instance.
		/// </summary>
		protected GalriNixLib (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Each read makes a fresh JNI call; this property caches nothing.
		/// </summary>
		public static global::Com.Galrinix.GalriNixLib Instance {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='getInstance']"
			[Register ("getInstance", "()Lcom/galrinix/GalriNixLib;", "")]
			get {
				// The lookup key is the method name and JNI signature joined by a dot.
				// TransferLocalRef hands the returned local reference to GetObject, which finds or
				// creates the managed peer and then releases that reference. A null Java result
				// has a zero handle and yields a null Instance.
				return global::Java.Lang.Object.GetObject<global::Com.Galrinix.GalriNixLib> (_members.StaticMethods.InvokeObjectMethod ("getInstance.()Lcom/galrinix/GalriNixLib;", null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// getHostName and setHostName form one C# property; the string crosses JNI as
		/// java.lang.String.
		/// </summary>
		public abstract string HostName {
			[Register ("getHostName", "()Ljava/lang/String;", "GetGetHostNameHandler")] get;
			[Register ("setHostName", "(Ljava/lang/String;)V", "GetSetHostName_Ljava_lang_String_Handler")] set;
		}

		/// <summary>
		/// Only a Java getter is bound, so the property is read-only in C#.
		/// </summary>
		public abstract string HostPrefix {
			[Register ("getHostPrefix", "()Ljava/lang/String;", "GetGetHostPrefixHandler")] get;
		}

		/// <summary>
		/// JNI return type Z is a Java boolean, marshalled to bool.
		/// </summary>
		public abstract bool IsTrackingStopped {
			[Register ("isTrackingStopped", "()Z", "GetIsTrackingStoppedHandler")] get;
		}

		public abstract string SdkVersion {
			[Register ("getSdkVersion", "()Ljava/lang/String;", "GetGetSdkVersionHandler")] get;
		}

		[Register ("enableFacebookDeferredApplinks", "(Z)V", "GetEnableFacebookDeferredApplinks_ZHandler")]
		public abstract void EnableFacebookDeferredApplinks (bool p0);

		/// <summary>
		/// Returns the Java GalriNixLib type, so calls can be chained; whether the object returned
		/// is the same one as Instance is up to the Java side.
		/// </summary>
		[Register ("enableLocationCollection", "(Z)Lcom/galrinix/GalriNixLib;", "GetEnableLocationCollection_ZHandler")]
		public abstract global::Com.Galrinix.GalriNixLib EnableLocationCollection (bool p0);

		/// <summary>
		/// Context parameters map to android.content.Context, so an Activity or the Application
		/// object can be passed.
		/// </summary>
		[Register ("getGalriNixUID", "(Landroid/content/Context;)Ljava/lang/String;", "GetGetGalriNixUID_Landroid_content_Context_Handler")]
		public abstract string GetGalriNixUID (global::Android.Content.Context p0);

		[Register ("getAttributionId", "(Landroid/content/Context;)Ljava/lang/String;", "GetGetAttributionId_Landroid_content_Context_Handler")]
		public abstract string GetAttributionId (global::Android.Content.Context p0);

		[Register ("getOutOfStore", "(Landroid/content/Context;)Ljava/lang/String;", "GetGetOutOfStore_Landroid_content_Context_Handler")]
		public abstract string GetOutOfStore (global::Android.Content.Context p0);

		/// <summary>
		/// Obsolete overload without a Context; the Init below takes the same string and listener
		/// plus a Context.
		/// </summary>
		[Obsolete ("deprecated")]
		[Register ("init", "(Ljava/lang/String;Lcom/galrinix/GalriNixConversionListener;)Lcom/galrinix/GalriNixLib;", "GetInit_Ljava_lang_String_Lcom_galrinix_GalriNixConversionListener_Handler")]
		public abstract global::Com.Galrinix.GalriNixLib Init (string p0, global::Com.Galrinix.IGalriNixConversionListener p1);

		[Register ("init", "(Ljava/lang/String;Lcom/galrinix/GalriNixConversionListener;Landroid/content/Context;)Lcom/galrinix/GalriNixLib;", "GetInit_Ljava_lang_String_Lcom_galrinix_GalriNixConversionListener_Landroid_content_Context_Handler")]
		public abstract global::Com.Galrinix.GalriNixLib Init (string p0, global::Com.Galrinix.IGalriNixConversionListener p1, global::Android.Content.Context p2);

		[Register ("isPreInstalledApp", "(Landroid/content/Context;)Z", "GetIsPreInstalledApp_Landroid_content_Context_Handler")]
		public abstract bool IsPreInstalledApp (global::Android.Content.Context p0);

		[Register ("onPause", "(Landroid/content/Context;)V", "GetOnPause_Landroid_content_Context_Handler")]
		public abstract void OnPause (global::Android.Content.Context p0);

		/// <summary>
		/// Takes a Java.Net.URI, not a System.Uri or Android.Net.Uri, so callers must build the
		/// Java type themselves.
		/// </summary>
		[Register ("performOnAppAttribution", "(Landroid/content/Context;Ljava/net/URI;)V", "GetPerformOnAppAttribution_Landroid_content_Context_Ljava_net_URI_Handler")]
		public abstract void PerformOnAppAttribution (global::Android.Content.Context p0, global::Java.Net.URI p1);

		/// <summary>
		/// The listener interfaces extend IJavaObject, so a C# implementation has to derive from
		/// Java.Lang.Object before it can be passed to Java here.
		/// </summary>
		[Register ("registerConversionListener", "(Landroid/content/Context;Lcom/galrinix/GalriNixConversionListener;)V", "GetRegisterConversionListener_Landroid_content_Context_Lcom_galrinix_GalriNixConversionListener_Handler")]
		public abstract void RegisterConversionListener (global::Android.Content.Context p0, global::Com.Galrinix.IGalriNixConversionListener p1);

		[Register ("registerValidatorListener", "(Landroid/content/Context;Lcom/galrinix/GalriNixInAppPurchaseValidatorListener;)V", "GetRegisterValidatorListener_Landroid_content_Context_Lcom_galrinix_GalriNixInAppPurchaseValidatorListener_Handler")]
		public abstract void RegisterValidatorListener (global::Android.Content.Context p0, global::Com.Galrinix.IGalriNixInAppPurchaseValidatorListener p1);

		[Register ("reportTrackSession", "(Landroid/content/Context;)V", "GetReportTrackSession_Landroid_content_Context_Handler")]
		public abstract void ReportTrackSession (global::Android.Content.Context p0);

		/// <summary>
		/// The IDictionary is marshalled to a java.util.Map. Its values are Java.Lang.Object, so
		/// numbers and text must be Java objects such as Java.Lang.Integer or Java.Lang.String.
		/// </summary>
		[Register ("sendAdRevenue", "(Landroid/content/Context;Ljava/util/Map;)V", "GetSendAdRevenue_Landroid_content_Context_Ljava_util_Map_Handler")]
		public abstract void SendAdRevenue (global::Android.Content.Context p0, global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> p1);

		/// <summary>
		/// Obsolete; takes an Activity rather than a Context, like SendPushNotificationData below.
		/// </summary>
		[Obsolete ("deprecated")]
		[Register ("sendDeepLinkData", "(Landroid/app/Activity;)V", "GetSendDeepLinkData_Landroid_app_Activity_Handler")]
		public abstract void SendDeepLinkData (global::Android.App.Activity p0);

		[Register ("sendPushNotificationData", "(Landroid/app/Activity;)V", "GetSendPushNotificationData_Landroid_app_Activity_Handler")]
		public abstract void SendPushNotificationData (global::Android.App.Activity p0);

		/// <summary>
		/// Unlike SendAdRevenue and TrackEvent, the JNI signature here names java.util.HashMap
		/// rather than java.util.Map.
		/// </summary>
		[Register ("setAdditionalData", "(Ljava/util/HashMap;)V", "GetSetAdditionalData_Ljava_util_HashMap_Handler")]
		public abstract void SetAdditionalData (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> p0);

		[Register ("setAndroidIdData", "(Ljava/lang/String;)V", "GetSetAndroidIdData_Ljava_lang_String_Handler")]
		public abstract void SetAndroidIdData (string p0);

		[Register ("setAppId", "(Ljava/lang/String;)V", "GetSetAppId_Ljava_lang_String_Handler")]
		public abstract void SetAppId (string p0);

		[Register ("setAppInviteOneLink", "(Ljava/lang/String;)V", "GetSetAppInviteOneLink_Ljava_lang_String_Handler")]
		public abstract void SetAppInviteOneLink (string p0);

		/// <summary>
		/// Each boolean switch below passes one Java boolean (Z) and returns nothing.
		/// </summary>
		[Register ("setCollectAndroidID", "(Z)V", "GetSetCollectAndroidID_ZHandler")]
		public abstract void SetCollectAndroidID (bool p0);

		[Register ("setCollectIMEI", "(Z)V", "GetSetCollectIMEI_ZHandler")]
		public abstract void SetCollectIMEI (bool p0);

		[Register ("setCollectOaid", "(Z)V", "GetSetCollectOaid_ZHandler")]
		public abstract void SetCollectOaid (bool p0);

		[Register ("setConsumeAFDeepLinks", "(Z)V", "GetSetConsumeAFDeepLinks_ZHandler")]
		public abstract void SetConsumeAFDeepLinks (bool p0);

		[Register ("setCurrencyCode", "(Ljava/lang/String;)V", "GetSetCurrencyCode_Ljava_lang_String_Handler")]
		public abstract void SetCurrencyCode (string p0);

		[Register ("setCustomerIdAndTrack", "(Ljava/lang/String;Landroid/content/Context;)V", "GetSetCustomerIdAndTrack_Ljava_lang_String_Landroid_content_Context_Handler")]
		public abstract void SetCustomerIdAndTrack (string p0, global::Android.Content.Context p1);

		[Register ("setCustomerUserId", "(Ljava/lang/String;)V", "GetSetCustomerUserId_Ljava_lang_String_Handler")]
		public abstract void SetCustomerUserId (string p0);

		[Register ("setDebugLog", "(Z)V", "GetSetDebugLog_ZHandler")]
		public abstract void SetDebugLog (bool p0);

		[Register ("setDeviceTrackingDisabled", "(Z)V", "GetSetDeviceTrackingDisabled_ZHandler")]
		public abstract void SetDeviceTrackingDisabled (bool p0);

		[Register ("setExtension", "(Ljava/lang/String;)V", "GetSetExtension_Ljava_lang_String_Handler")]
		public abstract void SetExtension (string p0);

		[Register ("setHost", "(Ljava/lang/String;Ljava/lang/String;)V", "GetSetHost_Ljava_lang_String_Ljava_lang_String_Handler")]
		public abstract void SetHost (string p0, string p1);

		[Register ("setImeiData", "(Ljava/lang/String;)V", "GetSetImeiData_Ljava_lang_String_Handler")]
		public abstract void SetImeiData (string p0);

		[Register ("setIsUpdate", "(Z)V", "GetSetIsUpdate_ZHandler")]
		public abstract void SetIsUpdate (bool p0);

		/// <summary>
		/// Takes the nested enum wrapper; the $ in AFLogger$LogLevel is the JNI spelling of a
		/// nested class.
		/// </summary>
		[Register ("setLogLevel", "(Lcom/galrinix/AFLogger$LogLevel;)V", "GetSetLogLevel_Lcom_galrinix_AFLogger_LogLevel_Handler")]
		public abstract void SetLogLevel (global::Com.Galrinix.AFLogger.LogLevel p0);

		[Register ("setMinTimeBetweenSessions", "(I)V", "GetSetMinTimeBetweenSessions_IHandler")]
		public abstract void SetMinTimeBetweenSessions (int p0);

		[Register ("setOaidData", "(Ljava/lang/String;)V", "GetSetOaidData_Ljava_lang_String_Handler")]
		public abstract void SetOaidData (string p0);

		/// <summary>
		/// With params, callers can list values one by one; they reach Java as a String[], and a
		/// call with no arguments sends an empty array.
		/// </summary>
		[Register ("setOneLinkCustomDomain", "([Ljava/lang/String;)V", "GetSetOneLinkCustomDomain_arrayLjava_lang_String_Handler")]
		public abstract void SetOneLinkCustomDomain (params string [] p0);

		[Register ("setOutOfStore", "(Ljava/lang/String;)V", "GetSetOutOfStore_Ljava_lang_String_Handler")]
		public abstract void SetOutOfStore (string p0);

		[Register ("setPhoneNumber", "(Ljava/lang/String;)V", "GetSetPhoneNumber_Ljava_lang_String_Handler")]
		public abstract void SetPhoneNumber (string p0);

		[Register ("setPluginDeepLinkData", "(Landroid/content/Intent;)V", "GetSetPluginDeepLinkData_Landroid_content_Intent_Handler")]
		public abstract void SetPluginDeepLinkData (global::Android.Content.Intent p0);

		/// <summary>
		/// Three strings passed by position; all share one type, so a swapped argument cannot be
		/// caught here.
		/// </summary>
		[Register ("setPreinstallAttribution", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetSetPreinstallAttribution_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
		public abstract void SetPreinstallAttribution (string p0, string p1, string p2);

		[Register ("setResolveDeepLinkURLs", "([Ljava/lang/String;)V", "GetSetResolveDeepLinkURLs_arrayLjava_lang_String_Handler")]
		public abstract void SetResolveDeepLinkURLs (params string [] p0);

		[Register ("setSharingFilter", "([Ljava/lang/String;)V", "GetSetSharingFilter_arrayLjava_lang_String_Handler")]
		public abstract void SetSharingFilter (params string [] p0);

		[Register ("setSharingFilterForAllPartners", "()V", "GetSetSharingFilterForAllPartnersHandler")]
		public abstract void SetSharingFilterForAllPartners ();

		/// <summary>
		/// One of two overloads: this one sends an EmailsCryptType before the addresses, while the
		/// one below sends only the addresses. Because of params, the crypt type must come first.
		/// </summary>
		[Register ("setUserEmails", "(Lcom/galrinix/GalriNixProperties$EmailsCryptType;[Ljava/lang/String;)V", "GetSetUserEmails_Lcom_galrinix_GalriNixProperties_EmailsCryptType_arrayLjava_lang_String_Handler")]
		public abstract void SetUserEmails (global::Com.Galrinix.GalriNixProperties.EmailsCryptType p0, params string [] p1);

		[Register ("setUserEmails", "([Ljava/lang/String;)V", "GetSetUserEmails_arrayLjava_lang_String_Handler")]
		public abstract void SetUserEmails (params string [] p0);

		/// <summary>
		/// Each of the three StartTracking overloads adds one more argument: first a string, then a
		/// GalriNixTrackingRequestListener. Argument count and types choose the Java method.
		/// </summary>
		[Register ("startTracking", "(Landroid/content/Context;)V", "GetStartTracking_Landroid_content_Context_Handler")]
		public abstract void StartTracking (global::Android.Content.Context p0);

		[Register ("startTracking", "(Landroid/content/Context;Ljava/lang/String;)V", "GetStartTracking_Landroid_content_Context_Ljava_lang_String_Handler")]
		public abstract void StartTracking (global::Android.Content.Context p0, string p1);

		[Register ("startTracking", "(Landroid/content/Context;Ljava/lang/String;Lcom/galrinix/GalriNixTrackingRequestListener;)V", "GetStartTracking_Landroid_content_Context_Ljava_lang_String_Lcom_galrinix_GalriNixTrackingRequestListener_Handler")]
		public abstract void StartTracking (global::Android.Content.Context p0, string p1, global::Com.Galrinix.IGalriNixTrackingRequestListener p2);

		/// <summary>
		/// In the Java signature the boolean comes first and the Context second.
		/// </summary>
		[Register ("stopTracking", "(ZLandroid/content/Context;)V", "GetStopTracking_ZLandroid_content_Context_Handler")]
		public abstract void StopTracking (bool p0, global::Android.Content.Context p1);

		[Obsolete ("deprecated")]
		[Register ("trackAppLaunch", "(Landroid/content/Context;Ljava/lang/String;)V", "GetTrackAppLaunch_Landroid_content_Context_Ljava_lang_String_Handler")]
		public abstract void TrackAppLaunch (global::Android.Content.Context p0, string p1);

		/// <summary>
		/// The second TrackEvent overload adds a GalriNixTrackingRequestListener after the event
		/// map.
		/// </summary>
		[Register ("trackEvent", "(Landroid/content/Context;Ljava/lang/String;Ljava/util/Map;)V", "GetTrackEvent_Landroid_content_Context_Ljava_lang_String_Ljava_util_Map_Handler")]
		public abstract void TrackEvent (global::Android.Content.Context p0, string p1, global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> p2);

		[Register ("trackEvent", "(Landroid/content/Context;Ljava/lang/String;Ljava/util/Map;Lcom/galrinix/GalriNixTrackingRequestListener;)V", "GetTrackEvent_Landroid_content_Context_Ljava_lang_String_Ljava_util_Map_Lcom_galrinix_GalriNixTrackingRequestListener_Handler")]
		public abstract void TrackEvent (global::Android.Content.Context p0, string p1, global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> p2, global::Com.Galrinix.IGalriNixTrackingRequestListener p3);

		/// <summary>
		/// Two Java doubles (DD) follow the Context and are passed in the order given.
		/// </summary>
		[Register ("trackLocation", "(Landroid/content/Context;DD)V", "GetTrackLocation_Landroid_content_Context_DDHandler")]
		public abstract void TrackLocation (global::Android.Content.Context p0, double p1, double p2);

		[Register ("unregisterConversionListener", "()V", "GetUnregisterConversionListenerHandler")]
		public abstract void UnregisterConversionListener ();

		[Register ("updateServerUninstallToken", "(Landroid/content/Context;Ljava/lang/String;)V", "GetUpdateServerUninstallToken_Landroid_content_Context_Ljava_lang_String_Handler")]
		public abstract void UpdateServerUninstallToken (global::Android.Content.Context p0, string p1);

		/// <summary>
		/// Five strings, then a map whose values are strings, unlike the other map parameters; it
		/// becomes a Java Map of String to String.
		/// </summary>
		[Register ("validateAndTrackInAppPurchase", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/util/Map;)V", "GetValidateAndTrackInAppPurchase_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_util_Map_Handler")]
		public abstract void ValidateAndTrackInAppPurchase (global::Android.Content.Context p0, string p1, string p2, string p3, string p4, string p5, global::System.Collections.Generic.IDictionary<string, string> p6);

		[Register ("waitForCustomerUserId", "(Z)V", "GetWaitForCustomerUserId_ZHandler")]
		public abstract void WaitForCustomerUserId (bool p0);
	}
}
