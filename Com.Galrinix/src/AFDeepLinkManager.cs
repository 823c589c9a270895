/*
 * Exposes the Java class com/galrinix/AFDeepLinkManager to managed code as a peer wrapper. Every
 * member finds its Java counterpart in the shared _members table by name and JNI signature, then
 * converts handles to and from managed objects. The static fields are read and written directly on
 * the Java class, and Instance calls the Java static getInstance. CollectIntentsFromActivities
 * works in both directions: outward through a virtual JNI call, and inward through a cached native
 * callback when Java invokes an override defined in a managed subclass.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galrinix {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.galrinix']/class[@name='AFDeepLinkManager']"
	[global::Android.Runtime.Register ("com/galrinix/AFDeepLinkManager", DoNotGenerateAcw=true)]
	public class AFDeepLinkManager : global::Java.Lang.Object {
		/// <summary>
		/// Raw JNI class handle taken from _members, for other code in the assembly that needs to
		/// refer to this Java class.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType name the Java class and managed type this wrapper
		/// binds, so the runtime can tell a plain wrapper from a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Single lookup table for every field and method below, keyed by the JNI class name, which
		/// must match the Register attribute on the class.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/galrinix/AFDeepLinkManager", typeof (AFDeepLinkManager));

		/// <summary>
		/// Wraps an existing Java object; transfer says whether this wrapper takes over the given
		/// JNI reference or leaves it with the caller.
		/// </summary>
		protected AFDeepLinkManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFDeepLinkManager']/field[@name='trampolineUri']"
		[Register ("trampolineUri")]
		public static global::Android.Net.Uri TrampolineUri {
			get {
				// The field read yields a local reference, and TransferLocalRef hands it to the
				// returned wrapper, so nothing here needs deleting.
				return global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (_members.StaticFields.GetObjectValue ("trampolineUri.Landroid/net/Uri;").Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// The setter makes a temporary local reference only for the field store and
				// deletes it in finally, because the Java field holds its own reference once set.
				var native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.StaticFields.SetValue ("trampolineUri.Landroid/net/Uri;", new global::Java.Interop.JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFDeepLinkManager']/field[@name='ı']"
		[Register ("ı")]
		public static global::System.Collections.Generic.IList<string> I {
			get {
				// The key is the Java field name, a dot, then its JNI type, here a String array
				// that is turned into a managed list.
				return global::Android.Runtime.JavaArray<string>.FromJniHandle (_members.StaticFields.GetObjectValue ("ı.[Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Same pattern as TrampolineUri: build a local reference, store it in the static
				// field, then release it.
				var native_value = global::Android.Runtime.JavaArray<string>.ToLocalJniHandle (value);
				try {
					_members.StaticFields.SetValue ("ı.[Ljava/lang/String;", new global::Java.Interop.JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached callback delegate, built on first request by the handler below and reused
		/// afterwards.
		/// </summary>
		static Delegate cb_collectIntentsFromActivities_Landroid_content_Intent_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on CollectIntentsFromActivities, so the runtime can
		/// route Java calls to a managed override of that method.
		/// </summary>
		static Delegate GetCollectIntentsFromActivities_Landroid_content_Intent_Handler ()
		{
			if (cb_collectIntentsFromActivities_Landroid_content_Intent_ == null)
				cb_collectIntentsFromActivities_Landroid_content_Intent_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_CollectIntentsFromActivities_Landroid_content_Intent_);
			return cb_collectIntentsFromActivities_Landroid_content_Intent_;
		}

		/// <summary>
		/// Entry point from Java; both handles belong to the Java caller, hence DoNotTransfer, and
		/// the call then dispatches virtually to the managed override.
		/// </summary>
		static void n_CollectIntentsFromActivities_Landroid_content_Intent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galrinix.AFDeepLinkManager __this = global::Java.Lang.Object.GetObject<global::Com.Galrinix.AFDeepLinkManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Intent p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.CollectIntentsFromActivities (p0);
		}
#pragma warning restore 0169

		public static global::Com.Galrinix.AFDeepLinkManager Instance {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='AFDeepLinkManager']/method[@name='getInstance']"
			[Register ("getInstance", "()Lcom/galrinix/AFDeepLinkManager;", "")]
			get {
				// Calls the Java static getInstance with no arguments and wraps the returned
				// object, taking over its local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Galrinix.AFDeepLinkManager> (_members.StaticMethods.InvokeObjectMethod ("getInstance.()Lcom/galrinix/AFDeepLinkManager;", null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='AFDeepLinkManager']/method[@name='collectIntentsFromActivities' and count(parameter)=1 and parameter[1][@type='android.content.Intent']]"
		[Register ("collectIntentsFromActivities", "(Landroid/content/Intent;)V", "GetCollectIntentsFromActivities_Landroid_content_Intent_Handler")]
		protected virtual unsafe void CollectIntentsFromActivities (global::Android.Content.Intent p0)
		{
			const string __id = "collectIntentsFromActivities.(Landroid/content/Intent;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null intent is passed to Java as a null reference.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// InvokeVirtualVoidMethod chooses between a virtual and a non-virtual Java call by
			// runtime type, so an override that calls base reaches the Java implementation instead
			// of looping back into itself.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

	}
}
