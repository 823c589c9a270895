/*
 * Lets managed code call the Java class com/galrinix/GalriNixLib through a wrapped Java object,
 * with each overridden member forwarding to the Java method named in its key. Each member builds a
 * key from the Java name and JNI descriptor, packs its arguments into a stack array of
 * JniArgumentValue, and calls through the static _members table, which looks the Java method up
 * and caches it. Strings, string arrays and dictionaries become JNI local references before the
 * call and are deleted in a finally block after it. Java objects passed in are sent by their
 * existing handle and left alone. String and object results come back as local references, which
 * are converted and released in the same step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Galrinix {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']"
	[global::Android.Runtime.Register ("com/galrinix/GalriNixLib", DoNotGenerateAcw=true)]
	internal class GalriNixLibInvoker : global::Com.Galrinix.GalriNixLib {

		/// <summary>
		/// Wraps a Java object that already exists, given by handle. The transfer value tells the
		/// base class whether it takes over that reference, as with TransferLocalRef, or must leave
		/// it to the caller. No other constructor is declared, so instances are only made around
		/// existing Java objects.
		/// </summary>
		public GalriNixLibInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// Shared by every instance. It ties the Java class name to this managed type and caches
		/// the method IDs looked up from the __id keys below, so repeated calls reuse a resolved
		/// method. The class string must match the Java class exactly, or each lookup fails at
		/// runtime.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/galrinix/GalriNixLib", typeof (GalriNixLibInvoker));

		/// <summary>
		/// Gives the base class the same shared table, so base members and the overrides here
		/// resolve Java methods against one class and one cache.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the managed type registered in _members, which is this invoker type, so the
		/// threshold stays in step with the member table above.
		/// </summary>
		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='getHostName' and count(parameter)=0]"
		public override unsafe string HostName {
			[Register ("getHostName", "()Ljava/lang/String;", "GetGetHostNameHandler")]
			get {
				// The key is the Java method name, a dot, then its JNI descriptor. Here the
				// brackets are empty, so there are no parameters, and the return type
				// java.lang.String follows them. _members uses the whole string to find and cache
				// the method, so a typo only shows up when the getter first runs.
				const string __id = "getHostName.()Ljava/lang/String;";
				// A null argument pointer is valid because the descriptor lists no parameters. The
				// call runs the Java object's own implementation, and the String comes back as a
				// JNI local reference that the next step must release.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// TransferLocalRef lets GetString copy the characters into a managed string and
				// delete the local reference in one step. A null Java string gives a null managed
				// string. Without the transfer, the reference would stay in the thread's local
				// reference table.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setHostName", "(Ljava/lang/String;)V", "GetSetHostName_Ljava_lang_String_Handler")]
			set {
				// Creates a Java String as a local reference. A null value gives a zero handle, so
				// Java receives null.
				IntPtr native_value = JNIEnv.NewString (value);
				// One slot, because setHostName takes a single String. The slot lives on the stack
				// and needs no heap allocation or cleanup.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				const string __id = "setHostName.(Ljava/lang/String;)V";
				// The try makes sure the String reference from NewString is deleted even if the
				// Java setter throws. The managed garbage collector does not reclaim JNI local
				// references.
				try {
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='getHostPrefix' and count(parameter)=0]"
		public override unsafe string HostPrefix {
			[Register ("getHostPrefix", "()Ljava/lang/String;", "GetGetHostPrefixHandler")]
			get {
				// HostPrefix has only this getter. The key names getHostPrefix with no parameters
				// and a String result, and the result is converted and released the same way as in
				// the HostName getter.
				const string __id = "getHostPrefix.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='isTrackingStopped' and count(parameter)=0]"
		public override unsafe bool IsTrackingStopped {
			[Register ("isTrackingStopped", "()Z", "GetIsTrackingStoppedHandler")]
			get {
				// Z in the descriptor is a Java boolean.
				const string __id = "isTrackingStopped.()Z";
				// InvokeAbstractBooleanMethod returns the value as a bool directly, so unlike the
				// String getters there is no reference to release.
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='getSdkVersion' and count(parameter)=0]"
		public override unsafe string SdkVersion {
			[Register ("getSdkVersion", "()Ljava/lang/String;", "GetGetSdkVersionHandler")]
			get {
				// Read-only, like HostPrefix.
				const string __id = "getSdkVersion.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// If Java returns null, this getter returns null, so callers cannot rely on a
				// version string always being present.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='enableFacebookDeferredApplinks' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("enableFacebookDeferredApplinks", "(Z)V", "GetEnableFacebookDeferredApplinks_ZHandler")]
		public override unsafe void EnableFacebookDeferredApplinks (bool p0)
		{
			const string __id = "enableFacebookDeferredApplinks.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The bool is stored as a JNI boolean to match the Z in (Z)V. No reference is created,
			// so unlike the string setters this method has no try/finally.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='enableLocationCollection' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("enableLocationCollection", "(Z)Lcom/galrinix/GalriNixLib;", "GetEnableLocationCollection_ZHandler")]
		public override unsafe global::Com.Galrinix.GalriNixLib EnableLocationCollection (bool p0)
		{
			// The descriptor takes one boolean and returns a GalriNixLib object, so the result has
			// to be wrapped rather than returned raw.
			const string __id = "enableLocationCollection.(Z)Lcom/galrinix/GalriNixLib;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			// The returned GalriNixLib arrives as a local reference owned by this method until the
			// next step.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			// GetObject hands back the managed wrapper already registered for that Java object, or
			// makes a new one. TransferLocalRef then releases the local reference. A null from
			// Java becomes null, so callers chaining on the result must allow for that.
			return global::Java.Lang.Object.GetObject<global::Com.Galrinix.GalriNixLib> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='getGalriNixUID' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getGalriNixUID", "(Landroid/content/Context;)Ljava/lang/String;", "GetGetGalriNixUID_Landroid_content_Context_Handler")]
		public override unsafe string GetGalriNixUID (global::Android.Content.Context p0)
		{
			const string __id = "getGalriNixUID.(Landroid/content/Context;)Ljava/lang/String;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null Context is sent to Java as a null reference instead of failing here. A
			// non-null Context is sent by its existing Handle, which its managed wrapper still
			// owns, so nothing is deleted afterwards. The cast works because Context derives from
			// Java.Lang.Object.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			// The String result is converted and released as in the getters. A null from Java
			// gives null.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='getAttributionId' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getAttributionId", "(Landroid/content/Context;)Ljava/lang/String;", "GetGetAttributionId_Landroid_content_Context_Handler")]
		public override unsafe string GetAttributionId (global::Android.Content.Context p0)
		{
			// Only the method name in the key separates this from GetGalriNixUID. The Context-in,
			// String-out marshalling is the same.
			const string __id = "getAttributionId.(Landroid/content/Context;)Ljava/lang/String;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			// Returns null whenever the Java method returns null.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='getOutOfStore' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getOutOfStore", "(Landroid/content/Context;)Ljava/lang/String;", "GetGetOutOfStore_Landroid_content_Context_Handler")]
		public override unsafe string GetOutOfStore (global::Android.Content.Context p0)
		{
			// The third Context-to-String call in a row. Argument handling and result cleanup
			// match the two above; only the Java method named here differs.
			const string __id = "getOutOfStore.(Landroid/content/Context;)Ljava/lang/String;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='init' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.galrinix.GalriNixConversionListener']]"
		[Obsolete ("deprecated")]
		[Register ("init", "(Ljava/lang/String;Lcom/galrinix/GalriNixConversionListener;)Lcom/galrinix/GalriNixLib;", "GetInit_Ljava_lang_String_Lcom_galrinix_GalriNixConversionListener_Handler")]
		public override unsafe global::Com.Galrinix.GalriNixLib Init (string p0, global::Com.Galrinix.IGalriNixConversionListener p1)
		{
			const string __id = "init.(Ljava/lang/String;Lcom/galrinix/GalriNixConversionListener;)Lcom/galrinix/GalriNixLib;";
			// The String is created before the argument array and outside the try. If NewString
			// itself fails, there is nothing yet to delete.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_p0);
			// The listener is cast to Java.Lang.Object to reach its handle. An implementation of
			// IGalriNixConversionListener that is not a Java.Lang.Object subclass makes this cast
			// throw InvalidCastException. A null listener is sent as a Java null.
			__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// The result is wrapped inside the try, so the returned object is fully converted
				// before finally deletes the String reference. Deleting that String does not touch
				// the returned object.
				return global::Java.Lang.Object.GetObject<global::Com.Galrinix.GalriNixLib> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='init' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.galrinix.GalriNixConversionListener'] and parameter[3][@type='android.content.Context']]"
		[Register ("init", "(Ljava/lang/String;Lcom/galrinix/GalriNixConversionListener;Landroid/content/Context;)Lcom/galrinix/GalriNixLib;", "GetInit_Ljava_lang_String_Lcom_galrinix_GalriNixConversionListener_Landroid_content_Context_Handler")]
		public override unsafe global::Com.Galrinix.GalriNixLib Init (string p0, global::Com.Galrinix.IGalriNixConversionListener p1, global::Android.Content.Context p2)
		{
			const string __id = "init.(Ljava/lang/String;Lcom/galrinix/GalriNixConversionListener;Landroid/content/Context;)Lcom/galrinix/GalriNixLib;";
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Three slots in descriptor order: String, listener, Context. This code does not check
			// the object types, so putting entries in the wrong slots would hand Java the wrong
			// kind of object.
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (native_p0);
			__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__args [2] = new JniArgumentValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Galrinix.GalriNixLib> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only the String created here is released. The listener and Context handles
				// belong to their managed wrappers.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='isPreInstalledApp' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("isPreInstalledApp", "(Landroid/content/Context;)Z", "GetIsPreInstalledApp_Landroid_content_Context_Handler")]
		public override unsafe bool IsPreInstalledApp (global::Android.Content.Context p0)
		{
			const string __id = "isPreInstalledApp.(Landroid/content/Context;)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The Context handle is borrowed for the call only.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Java's boolean is returned directly. If the Java side throws, the exception
			// propagates out of this call.
			return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='onPause' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("onPause", "(Landroid/content/Context;)V", "GetOnPause_Landroid_content_Context_Handler")]
		public override unsafe void OnPause (global::Android.Content.Context p0)
		{
			const string __id = "onPause.(Landroid/content/Context;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// One borrowed Context handle and a void call, so there is nothing to release and no
			// try/finally.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='performOnAppAttribution' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.net.URI']]"
		[Register ("performOnAppAttribution", "(Landroid/content/Context;Ljava/net/URI;)V", "GetPerformOnAppAttribution_Landroid_content_Context_Ljava_net_URI_Handler")]
		public override unsafe void PerformOnAppAttribution (global::Android.Content.Context p0, global::Java.Net.URI p1)
		{
			const string __id = "performOnAppAttribution.(Landroid/content/Context;Ljava/net/URI;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// Context first, then URI, in the order of (Landroid/content/Context;Ljava/net/URI;)V.
			// Java.Net.URI is itself a Java object wrapper, so it is passed by handle just like
			// the Context.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			// Neither handle was created here, so nothing is deleted after the call.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='registerConversionListener' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.galrinix.GalriNixConversionListener']]"
		[Register ("registerConversionListener", "(Landroid/content/Context;Lcom/galrinix/GalriNixConversionListener;)V", "GetRegisterConversionListener_Landroid_content_Context_Lcom_galrinix_GalriNixConversionListener_Handler")]
		public override unsafe void RegisterConversionListener (global::Android.Content.Context p0, global::Com.Galrinix.IGalriNixConversionListener p1)
		{
			const string __id = "registerConversionListener.(Landroid/content/Context;Lcom/galrinix/GalriNixConversionListener;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// Both handles are borrowed from their wrappers.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// The same listener rule as in Init applies: p1 must be a Java.Lang.Object for the
			// cast to succeed.
			__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='registerValidatorListener' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.galrinix.GalriNixInAppPurchaseValidatorListener']]"
		[Register ("registerValidatorListener", "(Landroid/content/Context;Lcom/galrinix/GalriNixInAppPurchaseValidatorListener;)V", "GetRegisterValidatorListener_Landroid_content_Context_Lcom_galrinix_GalriNixInAppPurchaseValidatorListener_Handler")]
		public override unsafe void RegisterValidatorListener (global::Android.Content.Context p0, global::Com.Galrinix.IGalriNixInAppPurchaseValidatorListener p1)
		{
			const string __id = "registerValidatorListener.(Landroid/content/Context;Lcom/galrinix/GalriNixInAppPurchaseValidatorListener;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// Same two-handle pattern as RegisterConversionListener.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Here the listener must be a Java.Lang.Object that implements
			// IGalriNixInAppPurchaseValidatorListener, or the cast throws before Java is called.
			__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='reportTrackSession' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("reportTrackSession", "(Landroid/content/Context;)V", "GetReportTrackSession_Landroid_content_Context_Handler")]
		public override unsafe void ReportTrackSession (global::Android.Content.Context p0)
		{
			const string __id = "reportTrackSession.(Landroid/content/Context;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A single borrowed Context and a void call, so there is no cleanup step.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='sendAdRevenue' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.util.Map&lt;java.lang.String, java.lang.Object&gt;']]"
		[Register ("sendAdRevenue", "(Landroid/content/Context;Ljava/util/Map;)V", "GetSendAdRevenue_Landroid_content_Context_Ljava_util_Map_Handler")]
		public override unsafe void SendAdRevenue (global::Android.Content.Context p0, global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> p1)
		{
			const string __id = "sendAdRevenue.(Landroid/content/Context;Ljava/util/Map;)V";
			// Converts the dictionary into a Java Map and returns a local reference, which the
			// finally below deletes. A null dictionary gives a zero handle, so Java receives null.
			// Values must already be Java objects; for example, a number 1.5 goes in as new
			// Java.Lang.Double(1.5).
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (p1);
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// The Context is borrowed and left out of cleanup; only the map reference made above
			// is deleted.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue (native_p1);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='sendDeepLinkData' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
		[Obsolete ("deprecated")]
		[Register ("sendDeepLinkData", "(Landroid/app/Activity;)V", "GetSendDeepLinkData_Landroid_app_Activity_Handler")]
		public override unsafe void SendDeepLinkData (global::Android.App.Activity p0)
		{
			const string __id = "sendDeepLinkData.(Landroid/app/Activity;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The descriptor asks for android/app/Activity specifically, so this overload takes an
			// Activity and passes its handle unchanged.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Void call with a borrowed handle, so there is nothing to release.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='sendPushNotificationData' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
		[Register ("sendPushNotificationData", "(Landroid/app/Activity;)V", "GetSendPushNotificationData_Landroid_app_Activity_Handler")]
		public override unsafe void SendPushNotificationData (global::Android.App.Activity p0)
		{
			const string __id = "sendPushNotificationData.(Landroid/app/Activity;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Same Activity-by-handle path as SendDeepLinkData; only the Java method named in the
			// key differs.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='setAdditionalData' and count(parameter)=1 and parameter[1][@type='java.util.HashMap&lt;java.lang.String, java.lang.Object&gt;']]"
		[Register ("setAdditionalData", "(Ljava/util/HashMap;)V", "GetSetAdditionalData_Ljava_util_HashMap_Handler")]
		public override unsafe void SetAdditionalData (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> p0)
		{
			// The Java parameter type here is java.util.HashMap, narrower than the Map used by
			// SendAdRevenue and TrackEvent.
			const string __id = "setAdditionalData.(Ljava/util/HashMap;)V";
			// The handle produced from p0 must refer to a HashMap at runtime so that it matches
			// the type the Java method declares. A null p0 gives a zero handle.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (p0);
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='setAndroidIdData' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setAndroidIdData", "(Ljava/lang/String;)V", "GetSetAndroidIdData_Ljava_lang_String_Handler")]
		public override unsafe void SetAndroidIdData (string p0)
		{
			const string __id = "setAndroidIdData.(Ljava/lang/String;)V";
			// The string is passed through as it is, with no check here for empty or null values.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='setAppId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setAppId", "(Ljava/lang/String;)V", "GetSetAppId_Ljava_lang_String_Handler")]
		public override unsafe void SetAppId (string p0)
		{
			// An empty string reaches Java as an empty String, and null arrives as a null
			// reference. Any check is left to Java.
			const string __id = "setAppId.(Ljava/lang/String;)V";
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='setAppInviteOneLink' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setAppInviteOneLink", "(Ljava/lang/String;)V", "GetSetAppInviteOneLink_Ljava_lang_String_Handler")]
		public override unsafe void SetAppInviteOneLink (string p0)
		{
			const string __id = "setAppInviteOneLink.(Ljava/lang/String;)V";
			// Same single-String path as SetAppId: create, call, then delete in finally.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='setCollectAndroidID' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setCollectAndroidID", "(Z)V", "GetSetCollectAndroidID_ZHandler")]
		public override unsafe void SetCollectAndroidID (bool p0)
		{
			const string __id = "setCollectAndroidID.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The bool becomes a JNI boolean for (Z)V. No reference is made, so there is no
			// cleanup.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='setCollectIMEI' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setCollectIMEI", "(Z)V", "GetSetCollectIMEI_ZHandler")]
		public override unsafe void SetCollectIMEI (bool p0)
		{
			const string __id = "setCollectIMEI.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Same one-boolean pattern as SetCollectAndroidID; only the Java method named in the
			// key differs.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='setCollectOaid' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setCollectOaid", "(Z)V", "GetSetCollectOaid_ZHandler")]
		public override unsafe void SetCollectOaid (bool p0)
		{
			const string __id = "setCollectOaid.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passes true or false through unchanged. A later call with the other value is just
			// another Java call, with no state held on the managed side.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='setConsumeAFDeepLinks' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setConsumeAFDeepLinks", "(Z)V", "GetSetConsumeAFDeepLinks_ZHandler")]
		public override unsafe void SetConsumeAFDeepLinks (bool p0)
		{
			const string __id = "setConsumeAFDeepLinks.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A boolean flag forwarded to Java. This class keeps no copy of it, so Java alone
			// holds the current setting.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='setCurrencyCode' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setCurrencyCode", "(Ljava/lang/String;)V", "GetSetCurrencyCode_Ljava_lang_String_Handler")]
		public override unsafe void SetCurrencyCode (string p0)
		{
			const string __id = "setCurrencyCode.(Ljava/lang/String;)V";
			// The code string is passed through unchanged; for example, "USD" arrives in Java as
			// the same three characters, with no checking on this side.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='setCustomerIdAndTrack' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.content.Context']]"
		[Register ("setCustomerIdAndTrack", "(Ljava/lang/String;Landroid/content/Context;)V", "GetSetCustomerIdAndTrack_Ljava_lang_String_Landroid_content_Context_Handler")]
		public override unsafe void SetCustomerIdAndTrack (string p0, global::Android.Content.Context p1)
		{
			const string __id = "setCustomerIdAndTrack.(Ljava/lang/String;Landroid/content/Context;)V";
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// String first and Context second, as (Ljava/lang/String;Landroid/content/Context;)V
			// requires. This is the reverse of the Context-first methods elsewhere in this class,
			// so argument order needs care when editing.
			__args [0] = new JniArgumentValue (native_p0);
			__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Only the String is deleted; the Context is borrowed.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='setCustomerUserId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setCustomerUserId", "(Ljava/lang/String;)V", "GetSetCustomerUserId_Ljava_lang_String_Handler")]
		public override unsafe void SetCustomerUserId (string p0)
		{
			const string __id = "setCustomerUserId.(Ljava/lang/String;)V";
			// One String reference, created and released around the call. A null id reaches Java
			// as null.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='setDebugLog' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setDebugLog", "(Z)V", "GetSetDebugLog_ZHandler")]
		public override unsafe void SetDebugLog (bool p0)
		{
			const string __id = "setDebugLog.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A boolean forwarded as is. No value is kept here, so reading it back is only
			// possible through the Java side.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='setDeviceTrackingDisabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setDeviceTrackingDisabled", "(Z)V", "GetSetDeviceTrackingDisabled_ZHandler")]
		public override unsafe void SetDeviceTrackingDisabled (bool p0)
		{
			const string __id = "setDeviceTrackingDisabled.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Same one-boolean pattern; the try/finally is absent because no JNI reference is
			// created.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='setExtension' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setExtension", "(Ljava/lang/String;)V", "GetSetExtension_Ljava_lang_String_Handler")]
		public override unsafe void SetExtension (string p0)
		{
			const string __id = "setExtension.(Ljava/lang/String;)V";
			// Single String argument, deleted in finally even if Java throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='setHost' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("setHost", "(Ljava/lang/String;Ljava/lang/String;)V", "GetSetHost_Ljava_lang_String_Ljava_lang_String_Handler")]
		public override unsafe void SetHost (string p0, string p1)
		{
			const string __id = "setHost.(Ljava/lang/String;Ljava/lang/String;)V";
			// Two independent local references, one for each String.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_p0);
			// The first string goes into slot 0 and the second into slot 1; for example,
			// SetHost("a", "b") hands Java "a" as its first parameter and "b" as its second.
			__args [1] = new JniArgumentValue (native_p1);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Both references are deleted. The order of deletion does not matter to JNI.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='setImeiData' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setImeiData", "(Ljava/lang/String;)V", "GetSetImeiData_Ljava_lang_String_Handler")]
		public override unsafe void SetImeiData (string p0)
		{
			const string __id = "setImeiData.(Ljava/lang/String;)V";
			// The value is passed as one Java String, with no formatting or checking here.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='setIsUpdate' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setIsUpdate", "(Z)V", "GetSetIsUpdate_ZHandler")]
		public override unsafe void SetIsUpdate (bool p0)
		{
			const string __id = "setIsUpdate.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// One boolean, no reference, no cleanup.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='setLogLevel' and count(parameter)=1 and parameter[1][@type='com.galrinix.AFLogger.LogLevel']]"
		[Register ("setLogLevel", "(Lcom/galrinix/AFLogger$LogLevel;)V", "GetSetLogLevel_Lcom_galrinix_AFLogger_LogLevel_Handler")]
		public override unsafe void SetLogLevel (global::Com.Galrinix.AFLogger.LogLevel p0)
		{
			const string __id = "setLogLevel.(Lcom/galrinix/AFLogger$LogLevel;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// LogLevel is bound as a Java object, not a C# enum, so the value is sent by its
			// handle. A null reaches Java as null.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='setMinTimeBetweenSessions' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setMinTimeBetweenSessions", "(I)V", "GetSetMinTimeBetweenSessions_IHandler")]
		public override unsafe void SetMinTimeBetweenSessions (int p0)
		{
			const string __id = "setMinTimeBetweenSessions.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='setOaidData' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setOaidData", "(Ljava/lang/String;)V", "GetSetOaidData_Ljava_lang_String_Handler")]
		public override unsafe void SetOaidData (string p0)
		{
			const string __id = "setOaidData.(Ljava/lang/String;)V";
			// Same single-String path: create, call, delete in finally.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='setOneLinkCustomDomain' and count(parameter)=1 and parameter[1][@type='java.lang.String[]']]"
		[Register ("setOneLinkCustomDomain", "([Ljava/lang/String;)V", "GetSetOneLinkCustomDomain_arrayLjava_lang_String_Handler")]
		public override unsafe void SetOneLinkCustomDomain (params string [] p0)
		{
			const string __id = "setOneLinkCustomDomain.([Ljava/lang/String;)V";
			// NewArray builds a Java String[] holding each element of p0 and returns a local
			// reference. Because of params, a call with no arguments passes a zero-length array,
			// so Java gets an empty String[] rather than null. An explicit null gives a zero
			// handle.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Only a non-null p0 has a Java array to read back and delete. CopyArray writes
				// the Java elements back into p0, so any element Java replaced during the call is
				// visible to the caller. For example, a two-element array is copied back slot by
				// slot before the reference is deleted.
				if (p0 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='setOutOfStore' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setOutOfStore", "(Ljava/lang/String;)V", "GetSetOutOfStore_Ljava_lang_String_Handler")]
		public override unsafe void SetOutOfStore (string p0)
		{
			const string __id = "setOutOfStore.(Ljava/lang/String;)V";
			// One String reference, released in finally. A null value reaches Java as null.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='setPhoneNumber' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setPhoneNumber", "(Ljava/lang/String;)V", "GetSetPhoneNumber_Ljava_lang_String_Handler")]
		public override unsafe void SetPhoneNumber (string p0)
		{
			const string __id = "setPhoneNumber.(Ljava/lang/String;)V";
			// The number is sent as text in a Java String, with no parsing or checking on this
			// side.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='setPluginDeepLinkData' and count(parameter)=1 and parameter[1][@type='android.content.Intent']]"
		[Register ("setPluginDeepLinkData", "(Landroid/content/Intent;)V", "GetSetPluginDeepLinkData_Landroid_content_Intent_Handler")]
		public override unsafe void SetPluginDeepLinkData (global::Android.Content.Intent p0)
		{
			const string __id = "setPluginDeepLinkData.(Landroid/content/Intent;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The Intent is a Java object wrapper and is passed by handle. Nothing is created, so
			// nothing is deleted.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='setPreinstallAttribution' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[Register ("setPreinstallAttribution", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetSetPreinstallAttribution_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
		public override unsafe void SetPreinstallAttribution (string p0, string p1, string p2)
		{
			const string __id = "setPreinstallAttribution.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V";
			// Three Strings are created in parameter order before any call is made.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (native_p0);
			__args [1] = new JniArgumentValue (native_p1);
			// Slot order follows the descriptor's three String parameters, so swapping two
			// arguments in a call swaps them in Java too.
			__args [2] = new JniArgumentValue (native_p2);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Each of the three references is deleted, whether the Java call returned or
				// threw.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='setResolveDeepLinkURLs' and count(parameter)=1 and parameter[1][@type='java.lang.String[]']]"
		[Register ("setResolveDeepLinkURLs", "([Ljava/lang/String;)V", "GetSetResolveDeepLinkURLs_arrayLjava_lang_String_Handler")]
		public override unsafe void SetResolveDeepLinkURLs (params string [] p0)
		{
			const string __id = "setResolveDeepLinkURLs.([Ljava/lang/String;)V";
			// Same array path as SetOneLinkCustomDomain. A Java String[] is built from p0 and,
			// when p0 is not null, copied back into it and deleted after the call.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				if (p0 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='setSharingFilter' and count(parameter)=1 and parameter[1][@type='java.lang.String[]']]"
		[Register ("setSharingFilter", "([Ljava/lang/String;)V", "GetSetSharingFilter_arrayLjava_lang_String_Handler")]
		public override unsafe void SetSharingFilter (params string [] p0)
		{
			const string __id = "setSharingFilter.([Ljava/lang/String;)V";
			// For example, SetSharingFilter("x", "y") packs a string[2]. Java receives a String[]
			// of length 2, and after the call both slots are copied back into the same managed
			// array.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				if (p0 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='setSharingFilterForAllPartners' and count(parameter)=0]"
		[Register ("setSharingFilterForAllPartners", "()V", "GetSetSharingFilterForAllPartnersHandler")]
		public override unsafe void SetSharingFilterForAllPartners ()
		{
			const string __id = "setSharingFilterForAllPartners.()V";
			// No parameters, so the argument pointer is null and no references are created or
			// released.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='setUserEmails' and count(parameter)=2 and parameter[1][@type='com.galrinix.GalriNixProperties.EmailsCryptType'] and parameter[2][@type='java.lang.String[]']]"
		[Register ("setUserEmails", "(Lcom/galrinix/GalriNixProperties$EmailsCryptType;[Ljava/lang/String;)V", "GetSetUserEmails_Lcom_galrinix_GalriNixProperties_EmailsCryptType_arrayLjava_lang_String_Handler")]
		public override unsafe void SetUserEmails (global::Com.Galrinix.GalriNixProperties.EmailsCryptType p0, params string [] p1)
		{
			const string __id = "setUserEmails.(Lcom/galrinix/GalriNixProperties$EmailsCryptType;[Ljava/lang/String;)V";
			// Only the string array needs a new reference. The EmailsCryptType value is a Java
			// object sent by handle and goes into slot 0, ahead of the array, to match the
			// descriptor.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue (native_p1);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Cleanup depends on p1, the array, not on p0. A null crypt type needs no cleanup
				// either way.
				if (p1 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='setUserEmails' and count(parameter)=1 and parameter[1][@type='java.lang.String[]']]"
		[Register ("setUserEmails", "([Ljava/lang/String;)V", "GetSetUserEmails_arrayLjava_lang_String_Handler")]
		public override unsafe void SetUserEmails (params string [] p0)
		{
			// This overload shares the Java name setUserEmails. _members tells the two apart by
			// the full descriptor in __id, which here is ([Ljava/lang/String;)V instead of the
			// two-parameter form above.
			const string __id = "setUserEmails.([Ljava/lang/String;)V";
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				if (p0 != null) {
					// As with the other array setters, Java's elements are copied back into p0
					// before the reference is deleted.
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='startTracking' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("startTracking", "(Landroid/content/Context;)V", "GetStartTracking_Landroid_content_Context_Handler")]
		public override unsafe void StartTracking (global::Android.Content.Context p0)
		{
			// The one-parameter startTracking. The three StartTracking overloads share a Java name
			// and are told apart only by their descriptors.
			const string __id = "startTracking.(Landroid/content/Context;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// A borrowed Context and a void call, so there is no cleanup.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='startTracking' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[Register ("startTracking", "(Landroid/content/Context;Ljava/lang/String;)V", "GetStartTracking_Landroid_content_Context_Ljava_lang_String_Handler")]
		public override unsafe void StartTracking (global::Android.Content.Context p0, string p1)
		{
			const string __id = "startTracking.(Landroid/content/Context;Ljava/lang/String;)V";
			// The only reference created is the String. The Context in slot 0 is borrowed.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue (native_p1);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='startTracking' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.galrinix.GalriNixTrackingRequestListener']]"
		[Register ("startTracking", "(Landroid/content/Context;Ljava/lang/String;Lcom/galrinix/GalriNixTrackingRequestListener;)V", "GetStartTracking_Landroid_content_Context_Ljava_lang_String_Lcom_galrinix_GalriNixTrackingRequestListener_Handler")]
		public override unsafe void StartTracking (global::Android.Content.Context p0, string p1, global::Com.Galrinix.IGalriNixTrackingRequestListener p2)
		{
			const string __id = "startTracking.(Landroid/content/Context;Ljava/lang/String;Lcom/galrinix/GalriNixTrackingRequestListener;)V";
			// The String is the only new reference; the Context and the listener are both sent by
			// their existing handles.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue (native_p1);
			// The listener must be a Java.Lang.Object implementing
			// IGalriNixTrackingRequestListener for the cast to succeed. Null is sent as a Java
			// null.
			__args [2] = new JniArgumentValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='stopTracking' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='android.content.Context']]"
		[Register ("stopTracking", "(ZLandroid/content/Context;)V", "GetStopTracking_ZLandroid_content_Context_Handler")]
		public override unsafe void StopTracking (bool p0, global::Android.Content.Context p1)
		{
			const string __id = "stopTracking.(ZLandroid/content/Context;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// The boolean goes into slot 0 and the Context into slot 1, as
			// (ZLandroid/content/Context;)V requires.
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='trackAppLaunch' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[Obsolete ("deprecated")]
		[Register ("trackAppLaunch", "(Landroid/content/Context;Ljava/lang/String;)V", "GetTrackAppLaunch_Landroid_content_Context_Ljava_lang_String_Handler")]
		public override unsafe void TrackAppLaunch (global::Android.Content.Context p0, string p1)
		{
			const string __id = "trackAppLaunch.(Landroid/content/Context;Ljava/lang/String;)V";
			// The Context is borrowed, so only this String is deleted in finally.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue (native_p1);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='trackEvent' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.util.Map&lt;java.lang.String, java.lang.Object&gt;']]"
		[Register ("trackEvent", "(Landroid/content/Context;Ljava/lang/String;Ljava/util/Map;)V", "GetTrackEvent_Landroid_content_Context_Ljava_lang_String_Ljava_util_Map_Handler")]
		public override unsafe void TrackEvent (global::Android.Content.Context p0, string p1, global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> p2)
		{
			const string __id = "trackEvent.(Landroid/content/Context;Ljava/lang/String;Ljava/util/Map;)V";
			// Two local references are made for this call: the event name String and the Java Map
			// built from p2.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// A null dictionary gives a zero handle, so Java sees a null Map. Otherwise each
			// Java.Lang.Object value is placed under its string key.
			IntPtr native_p2 = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (p2);
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue (native_p1);
			__args [2] = new JniArgumentValue (native_p2);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Both created references are deleted; the Context was borrowed and is left alone.
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='trackEvent' and count(parameter)=4 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.util.Map&lt;java.lang.String, java.lang.Object&gt;'] and parameter[4][@type='com.galrinix.GalriNixTrackingRequestListener']]"
		[Register ("trackEvent", "(Landroid/content/Context;Ljava/lang/String;Ljava/util/Map;Lcom/galrinix/GalriNixTrackingRequestListener;)V", "GetTrackEvent_Landroid_content_Context_Ljava_lang_String_Ljava_util_Map_Lcom_galrinix_GalriNixTrackingRequestListener_Handler")]
		public override unsafe void TrackEvent (global::Android.Content.Context p0, string p1, global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> p2, global::Com.Galrinix.IGalriNixTrackingRequestListener p3)
		{
			const string __id = "trackEvent.(Landroid/content/Context;Ljava/lang/String;Ljava/util/Map;Lcom/galrinix/GalriNixTrackingRequestListener;)V";
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (p2);
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue (native_p1);
			__args [2] = new JniArgumentValue (native_p2);
			// The listener in slot 3 is borrowed like the Context, so cleanup deletes only the
			// String and the Map.
			__args [3] = new JniArgumentValue (p3 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='trackLocation' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='double'] and parameter[3][@type='double']]"
		[Register ("trackLocation", "(Landroid/content/Context;DD)V", "GetTrackLocation_Landroid_content_Context_DDHandler")]
		public override unsafe void TrackLocation (global::Android.Content.Context p0, double p1, double p2)
		{
			const string __id = "trackLocation.(Landroid/content/Context;DD)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// D is a Java double, and the value passes unchanged.
			__args [1] = new JniArgumentValue (p1);
			// p2 goes into the slot after p1, matching the descriptor
			// (Landroid/content/Context;DD)V, so swapping the two arguments in a call swaps them
			// in Java.
			__args [2] = new JniArgumentValue (p2);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='unregisterConversionListener' and count(parameter)=0]"
		[Register ("unregisterConversionListener", "()V", "GetUnregisterConversionListenerHandler")]
		public override unsafe void UnregisterConversionListener ()
		{
			const string __id = "unregisterConversionListener.()V";
			// No arguments, so the argument pointer is null and no reference is made or released.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='updateServerUninstallToken' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[Register ("updateServerUninstallToken", "(Landroid/content/Context;Ljava/lang/String;)V", "GetUpdateServerUninstallToken_Landroid_content_Context_Ljava_lang_String_Handler")]
		public override unsafe void UpdateServerUninstallToken (global::Android.Content.Context p0, string p1)
		{
			const string __id = "updateServerUninstallToken.(Landroid/content/Context;Ljava/lang/String;)V";
			// One String reference is created and deleted. The Context is borrowed.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue (native_p1);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='validateAndTrackInAppPurchase' and count(parameter)=7 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='java.lang.String'] and parameter[7][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("validateAndTrackInAppPurchase", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/util/Map;)V", "GetValidateAndTrackInAppPurchase_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_util_Map_Handler")]
		public override unsafe void ValidateAndTrackInAppPurchase (global::Android.Content.Context p0, string p1, string p2, string p3, string p4, string p5, global::System.Collections.Generic.IDictionary<string, string> p6)
		{
			const string __id = "validateAndTrackInAppPurchase.(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/util/Map;)V";
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			IntPtr native_p4 = JNIEnv.NewString (p4);
			IntPtr native_p5 = JNIEnv.NewString (p5);
			// This map is Dictionary<string, string>, converted through JavaDictionary<string,
			// string> into a Java Map of Strings, unlike the Java.Lang.Object-valued maps
			// elsewhere in this class. A null map gives a zero handle.
			IntPtr native_p6 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p6);
			// Seven slots: the Context, then five Strings, then the Map, matching the descriptor.
			// Slot 0 is the only borrowed handle.
			JniArgumentValue* __args = stackalloc JniArgumentValue [7];
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue (native_p1);
			__args [2] = new JniArgumentValue (native_p2);
			__args [3] = new JniArgumentValue (native_p3);
			__args [4] = new JniArgumentValue (native_p4);
			__args [5] = new JniArgumentValue (native_p5);
			__args [6] = new JniArgumentValue (native_p6);
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// All six created references are deleted, and none of the deletes depends on the
				// call succeeding.
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
				JNIEnv.DeleteLocalRef (native_p4);
				JNIEnv.DeleteLocalRef (native_p5);
				JNIEnv.DeleteLocalRef (native_p6);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixLib']/method[@name='waitForCustomerUserId' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("waitForCustomerUserId", "(Z)V", "GetWaitForCustomerUserId_ZHandler")]
		public override unsafe void WaitForCustomerUserId (bool p0)
		{
			const string __id = "waitForCustomerUserId.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// One boolean passed as a JNI boolean for (Z)V. No reference is made, so there is no
			// cleanup.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

	}
}
