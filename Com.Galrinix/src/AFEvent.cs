/*
 * Wraps the abstract Java class com/galrinix/AFEvent so managed code can read its fields, call its
 * methods and subclass it. Outgoing calls go through the shared _members table, keyed by method
 * name and JNI signature. Each managed argument is turned into a JNI reference, passed, and
 * released in finally, and each returned local reference is adopted by the wrapper or string it
 * becomes. Incoming calls arrive through static n_ methods, whose delegates are built lazily and
 * cached in cb_ fields, so Java code calling an overridable method reaches a managed override. The
 * one-argument forms of context, key, params, post and urlString return an AFEvent, while the
 * no-argument forms of context, key, params and urlString return a value.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galrinix {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.galrinix']/class[@name='AFEvent']"
	[global::Android.Runtime.Register ("com/galrinix/AFEvent", DoNotGenerateAcw=true)]
	public abstract class AFEvent : global::Java.Lang.Object {
		/// <summary>
		/// Raw JNI class handle from _members, for other code that needs to refer to the Java
		/// AFEvent class.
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
		/// ThresholdClass and ThresholdType identify the bound Java class and managed type, which
		/// the runtime compares with the object's real type to decide how calls are dispatched.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The managed peer type is AFEvent itself; AFEventInvoker keeps a separate table with its
		/// own type, so calls made through an invoker are dispatched differently from calls made
		/// through a managed subclass.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/galrinix/AFEvent", typeof (AFEvent));

		/// <summary>
		/// Wraps an existing Java AFEvent; since the class is abstract, only subclasses and
		/// AFEventInvoker reach this constructor.
		/// </summary>
		protected AFEvent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFEvent']/field[@name='Ɩ']"
		[Register ("Ɩ")]
		public string Ɩ {
			get {
				// Reads the Java String field Ɩ of this instance and converts it to a managed
				// string, releasing the local reference; a null field gives null.
				return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("Ɩ.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// NewString makes a temporary Java string that is deleted once the field store has
				// taken its own reference.
				var native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("Ɩ.Ljava/lang/String;", this, new global::Java.Interop.JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFEvent']/field[@name='ǃ']"
		[Register ("ǃ")]
		public global::Android.Content.Intent ǃ {
			get {
				// Reads the Intent field ǃ and wraps it, taking over the returned local reference.
				return global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (_members.InstanceFields.GetObjectValue ("ǃ.Landroid/content/Intent;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// A temporary local reference carries the Intent into the field store and is then
				// released in finally.
				var native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("ǃ.Landroid/content/Intent;", this, new global::Java.Interop.JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='AFEvent']/field[@name='ɨ']"
		[Register ("ɨ")]
		public int Ɨ {
			get {
				// The managed property name and the Java field name differ: the key ɨ.I is the int
				// field this property reads and writes, and ints need no references or cleanup.
				return _members.InstanceFields.GetInt32Value ("ɨ.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("ɨ.I", this, value);
			}
		}

		/// <summary>
		/// Cached delegate for isEncrypt, filled in on the first request for the handler.
		/// </summary>
		static Delegate cb_isEncrypt;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on IsEncrypt, so the runtime asks for this delegate when
		/// a managed subclass overrides that property.
		/// </summary>
		static Delegate GetIsEncryptHandler ()
		{
			if (cb_isEncrypt == null)
				cb_isEncrypt = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsEncrypt);
			return cb_isEncrypt;
		}

		/// <summary>
		/// Looks up the managed peer for the Java object without taking its reference, then reads
		/// the property so that a managed override answers the Java call.
		/// </summary>
		static bool n_IsEncrypt (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galrinix.AFEvent __this = global::Java.Lang.Object.GetObject<global::Com.Galrinix.AFEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsEncrypt;
		}
#pragma warning restore 0169

		static Delegate cb_addChannel_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetAddChannel_Ljava_lang_String_Handler ()
		{
			if (cb_addChannel_Ljava_lang_String_ == null)
				cb_addChannel_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_AddChannel_Ljava_lang_String_);
			return cb_addChannel_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the incoming Java string without taking ownership of it, and returns a new
		/// local reference, which the Java caller takes over.
		/// </summary>
		static IntPtr n_AddChannel_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galrinix.AFEvent __this = global::Java.Lang.Object.GetObject<global::Com.Galrinix.AFEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JNIEnv.NewString (__this.AddChannel (p0));
		}
#pragma warning restore 0169

		static Delegate cb_context;
#pragma warning disable 0169
		static Delegate GetContextHandler ()
		{
			if (cb_context == null)
				cb_context = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Context);
			return cb_context;
		}

		/// <summary>
		/// Returns a new local reference for the Context chosen by the managed override; a null
		/// result becomes a null reference.
		/// </summary>
		static IntPtr n_Context (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galrinix.AFEvent __this = global::Java.Lang.Object.GetObject<global::Com.Galrinix.AFEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Context ());
		}
#pragma warning restore 0169

		static Delegate cb_context_Landroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetContext_Landroid_content_Context_Handler ()
		{
			if (cb_context_Landroid_content_Context_ == null)
				cb_context_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Context_Landroid_content_Context_);
			return cb_context_Landroid_content_Context_;
		}

		static IntPtr n_Context_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Neither incoming handle is owned here, so both are wrapped with DoNotTransfer.
			global::Com.Galrinix.AFEvent __this = global::Java.Lang.Object.GetObject<global::Com.Galrinix.AFEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Context (p0));
		}
#pragma warning restore 0169

		static Delegate cb_intent;
#pragma warning disable 0169
		static Delegate GetIntentHandler ()
		{
			if (cb_intent == null)
				cb_intent = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Intent);
			return cb_intent;
		}

		static IntPtr n_Intent (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galrinix.AFEvent __this = global::Java.Lang.Object.GetObject<global::Com.Galrinix.AFEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Passes the override's Intent back to Java as a new local reference.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Intent ());
		}
#pragma warning restore 0169

		static Delegate cb_key;
#pragma warning disable 0169
		static Delegate GetKeyHandler ()
		{
			if (cb_key == null)
				cb_key = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Key);
			return cb_key;
		}

		static IntPtr n_Key (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galrinix.AFEvent __this = global::Java.Lang.Object.GetObject<global::Com.Galrinix.AFEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Key() returns a string, so the result crosses as a new Java string; the one-argument
			// overload returns an AFEvent and uses ToLocalJniHandle instead.
			return global::Android.Runtime.JNIEnv.NewString (__this.Key ());
		}
#pragma warning restore 0169

		static Delegate cb_key_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetKey_Ljava_lang_String_Handler ()
		{
			if (cb_key_Ljava_lang_String_ == null)
				cb_key_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Key_Ljava_lang_String_);
			return cb_key_Ljava_lang_String_;
		}

		static IntPtr n_Key_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galrinix.AFEvent __this = global::Java.Lang.Object.GetObject<global::Com.Galrinix.AFEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The incoming key is copied into a managed string while the Java caller keeps
			// ownership of the original.
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Key (p0));
		}
#pragma warning restore 0169

		static Delegate cb_params;
#pragma warning disable 0169
		static Delegate GetParamsHandler ()
		{
			if (cb_params == null)
				cb_params = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Params);
			return cb_params;
		}

		static IntPtr n_Params (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galrinix.AFEvent __this = global::Java.Lang.Object.GetObject<global::Com.Galrinix.AFEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the dictionary from the managed override into a java.util.Map local
			// reference for the caller.
			return global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (__this.Params ());
		}
#pragma warning restore 0169

		static Delegate cb_params_Ljava_util_Map_;
#pragma warning disable 0169
		static Delegate GetParams_Ljava_util_Map_Handler ()
		{
			if (cb_params_Ljava_util_Map_ == null)
				cb_params_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Params_Ljava_util_Map_);
			return cb_params_Ljava_util_Map_;
		}

		static IntPtr n_Params_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galrinix.AFEvent __this = global::Java.Lang.Object.GetObject<global::Com.Galrinix.AFEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The incoming Map is read with object values to match the managed Params overload,
			// which takes IDictionary<string, object>.
			global::System.Collections.Generic.IDictionary<string, object> p0 = global::Android.Runtime.JavaDictionary<string, object>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Params (p0));
		}
#pragma warning restore 0169

		static Delegate cb_post_arrayB;
#pragma warning disable 0169
		static Delegate GetPost_arrayBHandler ()
		{
			if (cb_post_arrayB == null)
				cb_post_arrayB = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Post_arrayB);
			return cb_post_arrayB;
		}

		static IntPtr n_Post_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galrinix.AFEvent __this = global::Java.Lang.Object.GetObject<global::Com.Galrinix.AFEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetArray produces a managed array separate from the Java one, so bytes the override
			// changes are invisible to Java until CopyArray writes them back below.
			byte[] p0 = (byte[]) global::Android.Runtime.JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			// The result is computed before the write-back, so the copy happens only after Post
			// has finished with the array.
			var __ret = global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Post (p0));
			// A null Java array gives a null p0, and there is nothing to copy back; otherwise, an
			// override that sets p0[0] to 1 leaves the Java array's first byte as 1 as well.
			if (p0 != null)
				global::Android.Runtime.JNIEnv.CopyArray (p0, native_p0);
			return __ret;
		}
#pragma warning restore 0169

		static Delegate cb_urlString;
#pragma warning disable 0169
		static Delegate GetUrlStringHandler ()
		{
			if (cb_urlString == null)
				cb_urlString = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_UrlString);
			return cb_urlString;
		}

		static IntPtr n_UrlString (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galrinix.AFEvent __this = global::Java.Lang.Object.GetObject<global::Com.Galrinix.AFEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// UrlString() returns a string, so the result crosses as a new Java string.
			return global::Android.Runtime.JNIEnv.NewString (__this.UrlString ());
		}
#pragma warning restore 0169

		static Delegate cb_urlString_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetUrlString_Ljava_lang_String_Handler ()
		{
			if (cb_urlString_Ljava_lang_String_ == null)
				cb_urlString_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_UrlString_Ljava_lang_String_);
			return cb_urlString_Ljava_lang_String_;
		}

		static IntPtr n_UrlString_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galrinix.AFEvent __this = global::Java.Lang.Object.GetObject<global::Com.Galrinix.AFEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The one-argument overload returns an AFEvent, converted with ToLocalJniHandle rather
			// than NewString.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.UrlString (p0));
		}
#pragma warning restore 0169

		static Delegate cb_weakContext;
#pragma warning disable 0169
		static Delegate GetWeakContextHandler ()
		{
			if (cb_weakContext == null)
				cb_weakContext = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_WeakContext);
			return cb_weakContext;
		}

		static IntPtr n_WeakContext (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galrinix.AFEvent __this = global::Java.Lang.Object.GetObject<global::Com.Galrinix.AFEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the AFEvent returned by the managed override as a new local reference for
			// Java.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WeakContext ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.galrinix']/class[@name='AFEvent']/constructor[@name='AFEvent' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public AFEvent () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The handle is already set when the Java side created the object and is activating
			// this managed peer; the constructor then leaves that binding alone.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// StartCreateInstance receives GetType(), so a managed subclass gets its own Java
				// class instantiated. SetHandle binds the new reference before
				// FinishCreateInstance runs the Java ()V constructor, so the wrapper is already
				// tied to the object during that constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/Boolean;Landroid/content/Context;)V", "")]
		public unsafe AFEvent (string p0, global::Java.Lang.Boolean p1, global::Android.Content.Context p2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Only the string needs a temporary reference; the Boolean and Context are already
			// Java objects and pass their own handles, or null.
			const string __id = "(Ljava/lang/String;Ljava/lang/Boolean;Landroid/content/Context;)V";

			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				// Same order as the default constructor: create, bind the handle, then run the
				// Java constructor with the three arguments.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// The temporary string is released only after FinishCreateInstance, since the Java
				// constructor reads it during that call.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		public virtual unsafe bool IsEncrypt {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='AFEvent']/method[@name='isEncrypt' and count(parameter)=0]"
			[Register ("isEncrypt", "()Z", "GetIsEncryptHandler")]
			get {
				const string __id = "isEncrypt.()Z";
				try {
					// The virtual call runs a Java-side override of isEncrypt when the object's
					// runtime class has one.
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='AFEvent']/method[@name='addChannel' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("addChannel", "(Ljava/lang/String;)Ljava/lang/String;", "GetAddChannel_Ljava_lang_String_Handler")]
		protected virtual unsafe string AddChannel (string p0)
		{
			const string __id = "addChannel.(Ljava/lang/String;)Ljava/lang/String;";
			// The Java string copy of p0 lives only for this call and is deleted in finally, even
			// if the call throws.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// GetString adopts the returned local reference and yields null for a null Java
				// string.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='AFEvent']/method[@name='context' and count(parameter)=0]"
		[Register ("context", "()Landroid/content/Context;", "GetContextHandler")]
		public virtual unsafe global::Android.Content.Context Context ()
		{
			const string __id = "context.()Landroid/content/Context;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Wraps the returned Context; GetObject may return an existing wrapper for the
				// same Java object.
				return global::Java.Lang.Object.GetObject<global::Android.Content.Context> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='AFEvent']/method[@name='context' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("context", "(Landroid/content/Context;)Lcom/galrinix/AFEvent;", "GetContext_Landroid_content_Context_Handler")]
		protected virtual unsafe global::Com.Galrinix.AFEvent Context (global::Android.Content.Context p0)
		{
			const string __id = "context.(Landroid/content/Context;)Lcom/galrinix/AFEvent;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null Context is passed to Java as a null reference.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Galrinix.AFEvent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='AFEvent']/method[@name='intent' and count(parameter)=0]"
		[Register ("intent", "()Landroid/content/Intent;", "GetIntentHandler")]
		public virtual unsafe global::Android.Content.Intent Intent ()
		{
			const string __id = "intent.()Landroid/content/Intent;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Wraps the Intent returned by the Java method, taking over its local reference.
				return global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='AFEvent']/method[@name='key' and count(parameter)=0]"
		[Register ("key", "()Ljava/lang/String;", "GetKeyHandler")]
		public virtual unsafe string Key ()
		{
			const string __id = "key.()Ljava/lang/String;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Returns the key as a managed string, releasing the Java reference.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='AFEvent']/method[@name='key' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("key", "(Ljava/lang/String;)Lcom/galrinix/AFEvent;", "GetKey_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Galrinix.AFEvent Key (string p0)
		{
			const string __id = "key.(Ljava/lang/String;)Lcom/galrinix/AFEvent;";
			// The Java copy of the key is released in finally after the call.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Galrinix.AFEvent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='AFEvent']/method[@name='params' and count(parameter)=0]"
		[Register ("params", "()Ljava/util/Map;", "GetParamsHandler")]
		public virtual unsafe global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> Params ()
		{
			const string __id = "params.()Ljava/util/Map;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// FromJniHandle turns the returned java.util.Map into an IDictionary, taking over
				// the local reference.
				return global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='AFEvent']/method[@name='params' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.Object&gt;']]"
		[Register ("params", "(Ljava/util/Map;)Lcom/galrinix/AFEvent;", "GetParams_Ljava_util_Map_Handler")]
		public virtual unsafe global::Com.Galrinix.AFEvent Params (global::System.Collections.Generic.IDictionary<string, object> p0)
		{
			const string __id = "params.(Ljava/util/Map;)Lcom/galrinix/AFEvent;";
			// The managed dictionary is converted to a java.util.Map local reference, which is
			// released in finally.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, object>.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Galrinix.AFEvent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='AFEvent']/method[@name='post' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("post", "([B)Lcom/galrinix/AFEvent;", "GetPost_arrayBHandler")]
		public virtual unsafe global::Com.Galrinix.AFEvent Post (byte[] p0)
		{
			const string __id = "post.([B)Lcom/galrinix/AFEvent;";
			// NewArray makes a Java byte array holding p0's contents for the call.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Galrinix.AFEvent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// A null p0 means NewArray had nothing to create, so both the write-back and the
				// delete are skipped. Otherwise, bytes the Java post changed are copied into p0
				// before the reference is freed: if Java overwrites the first byte, p0[0] changes
				// too.
				if (p0 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='AFEvent']/method[@name='urlString' and count(parameter)=0]"
		[Register ("urlString", "()Ljava/lang/String;", "GetUrlStringHandler")]
		public virtual unsafe string UrlString ()
		{
			const string __id = "urlString.()Ljava/lang/String;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Returns the URL string as a managed string, releasing the Java reference.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='AFEvent']/method[@name='urlString' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("urlString", "(Ljava/lang/String;)Lcom/galrinix/AFEvent;", "GetUrlString_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Galrinix.AFEvent UrlString (string p0)
		{
			const string __id = "urlString.(Ljava/lang/String;)Lcom/galrinix/AFEvent;";
			// The Java copy of the URL string is deleted in finally after the call.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Galrinix.AFEvent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='AFEvent']/method[@name='weakContext' and count(parameter)=0]"
		[Register ("weakContext", "()Lcom/galrinix/AFEvent;", "GetWeakContextHandler")]
		public virtual unsafe global::Com.Galrinix.AFEvent WeakContext ()
		{
			const string __id = "weakContext.()Lcom/galrinix/AFEvent;";
			try {
				// Wraps the returned AFEvent, taking over its local reference; GetObject may
				// return an existing wrapper for the same Java object.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Galrinix.AFEvent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}
}
