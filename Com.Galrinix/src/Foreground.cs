/*
 * Binds the Java class com/galrinix/Foreground and its nested Listener interface to C#. The class
 * exposes a static long CHECK_DELAY and a static listener field. Every field access, method lookup
 * and instance creation goes through the shared static _members table, which the runtime fills on
 * first use of the type. IListener has three roles. IListenerInvoker wraps a Java-side listener so
 * that C# calls reach Java through JNI. Its static n_ methods are how Java reaches a C#
 * implementation. IListenerImplementor is a Java peer that turns Java callbacks into C#
 * EventHandler calls carrying the EventArgs types.
 */
using Android.Runtime;
using System;
using Java.Interop;
using Android.Content;
using Android.App;


namespace Com.Galrinix
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.galrinix']/class[@name='Foreground']"
    [global::Android.Runtime.Register("com/galrinix/Foreground", DoNotGenerateAcw = true)]
    public class Foreground : global::Java.Lang.Object
    {
        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='Foreground']/field[@name='CHECK_DELAY']"
        [global::Android.Runtime.Register("CHECK_DELAY")]
        public static long CheckDelay
        {
            get
            {
                // The key is the Java field name plus its JNI type descriptor. J means long, so it
                // must match the Java field's type for the lookup to find the field.
                return _members.StaticFields.GetInt64Value("CHECK_DELAY.J");
            }
            set
            {
                // The value is written into the Java static field itself, so Java code reading
                // CHECK_DELAY sees the new value.
                _members.StaticFields.SetValue("CHECK_DELAY.J", value);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galrinix']/class[@name='Foreground']/field[@name='listener']"
        [global::Android.Runtime.Register("listener")]
        public static global::Com.Galrinix.Foreground.IListener Listener
        {
            get
            {
                // GetObjectValue returns a JNI local reference. TransferLocalRef passes ownership
                // of it to the wrapper, so the wrapper releases it and it is not freed twice. A
                // null Java field yields a zero handle, and the getter returns null.
                return global::Java.Lang.Object.GetObject<global::Com.Galrinix.Foreground.IListener>(_members.StaticFields.GetObjectValue("listener.Lcom/galrinix/Foreground$Listener;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                // This creates a local JNI reference for the listener. A null value gives a zero
                // handle, which stores Java null.
                System.IntPtr local_value = JNIEnv.ToLocalJniHandle(value);
                try {
                    _members.StaticFields.SetValue("listener.Lcom/galrinix/Foreground$Listener;", new JniObjectReference(local_value));
                } finally {
                    // The local reference is deleted even if SetValue throws. Once the set
                    // succeeds, the Java static field holds its own reference to the object.
                    JNIEnv.DeleteLocalRef(local_value);
                }
            }
        }

        internal static IntPtr class_ref {
            get {
                // This is the Java class handle cached by _members, not a reference owned by the
                // caller, so it must not be deleted.
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get {
                // Returns the shared _members so the base class resolves fields and methods
                // against this class's cached IDs.
                return _members;
            }
        }

        protected override IntPtr ThresholdClass {
            get {
                // ThresholdClass and ThresholdType tell the base runtime which Java class and
                // managed type this binding covers. The runtime uses them to tell a plain
                // Foreground apart from a managed subclass.
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        protected override global::System.Type ThresholdType {
            get {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// The runtime uses this constructor to wrap an existing Java instance. The transfer
        /// argument says whether this wrapper takes ownership of the passed reference.
        /// </summary>
        protected Foreground (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// There is one instance per type, holding the Java class and the caches for its field and
        /// method IDs.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/galrinix/Foreground", typeof (Foreground));

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.galrinix']/class[@name='Foreground.Listener']"
        [Register ("com/galrinix/Foreground$Listener", DoNotGenerateAcw=true)]
        internal class IListenerInvoker : global::Java.Lang.Object, global::Com.Galrinix.Foreground.IListener
        {
            static readonly JniPeerMembers _members = new XAPeerMembers ("com/galrinix/Foreground$Listener", typeof (IListenerInvoker));

            /// <summary>
            /// Holds a global reference to the concrete Java class of the wrapped object. It is
            /// created in the constructor, used for method ID lookups, and released in Dispose.
            /// </summary>
            IntPtr class_ref;

            static IntPtr java_class_ref {
                get {
                    // This is the Listener interface class, which Validate uses for the instance
                    // check.
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            protected override IntPtr ThresholdClass {
                // Returns the object's concrete class rather than the interface, because an
                // interface has no implementation to dispatch to.
                get { return class_ref; }
            }

            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            public static Com.Galrinix.Foreground.IListener GetObject(IntPtr handle, JniHandleOwnership transfer)
            {
                return global::Java.Lang.Object.GetObject<Com.Galrinix.Foreground.IListener>(handle, transfer);
            }

            static IntPtr Validate(IntPtr handle)
            {
                // Validate runs inside the base constructor argument, before the wrapper binds the
                // handle. A Java object that does not implement Listener therefore fails with an
                // InvalidCastException naming its actual class, and no half-built wrapper is left
                // behind.
                if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
                    throw new InvalidCastException(string.Format("Unable to convert instance of type '{0}' to type '{1}'.",
                            JNIEnv.GetClassNameFromInstance(handle), "com.galrinix.Foreground.Listener"));
                return handle;
            }

            protected override void Dispose(bool disposing)
            {
                // The global reference is deleted only once. Zeroing the field afterwards makes a
                // second Dispose call skip the deletion.
                if (this.class_ref != IntPtr.Zero)
                    JNIEnv.DeleteGlobalRef(this.class_ref);
                this.class_ref = IntPtr.Zero;
                base.Dispose (disposing);
            }

            public IListenerInvoker(IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
            {
                // GetObjectClass returns a local reference, which is only valid during the current
                // JNI frame. It is promoted to a global reference so it outlives the frame, then
                // the local reference is deleted.
                IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
                this.class_ref = JNIEnv.NewGlobalRef (local_ref);
                JNIEnv.DeleteLocalRef (local_ref);
            }


#pragma warning disable 0169
            /// <summary>
            /// This cache is never read by name in the C# code. The runtime finds it through the
            /// handler name written in the Register attribute on IListener.OnBecameBackground, so
            /// the unused-field warning is disabled.
            /// </summary>
            static Delegate cb_onBecameBackground_Landroid_content_Context_;
#pragma warning restore 0169


            static Delegate GetOnBecameBackground_Landroid_content_Context_Handler ()
            {
                // The delegate is created lazily, on first registration, and then reused. The
                // check is not locked.
                if (cb_onBecameBackground_Landroid_content_Context_ == null) {
                    // Wraps the static n_ method in a delegate that the runtime can register as
                    // the native implementation of onBecameBackground.
                    cb_onBecameBackground_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnBecameBackground_Landroid_content_Context_);
                }
	        return cb_onBecameBackground_Landroid_content_Context_;
            }

            static void n_OnBecameBackground_Landroid_content_Context_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                // Java calls in with the JNI environment, the Java this, and the Context argument.
                // DoNotTransfer is used because these references are borrowed for the duration of
                // the call, so the wrappers must not free them.
                global::Com.Galrinix.Foreground.IListener __this = global::Java.Lang.Object.GetObject<global::Com.Galrinix.Foreground.IListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
                // Dispatches to the managed object that implements IListener, for example an
                // IListenerImplementor.
                __this.OnBecameBackground (p0);
            }

            IntPtr id_onBecameBackground_Landroid_content_Context_;
            public unsafe void OnBecameBackground (global::Android.Content.Context p0)
            {
                // The method ID is looked up once per invoker, on the object's concrete class, and
                // then cached in the field.
                if (id_onBecameBackground_Landroid_content_Context_ == IntPtr.Zero)
                    id_onBecameBackground_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "onBecameBackground", "(Landroid/content/Context;)V");
                JValue* __args = stackalloc JValue [1];
                // One JValue slot holds the single argument. A null Context is passed as a zero
                // handle, which Java receives as null.
                __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                // Calls the Java method virtually on the wrapped object, so the Java object's own
                // override runs.
                JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onBecameBackground_Landroid_content_Context_, __args);
            }

#pragma warning disable 0169
            static Delegate cb_onBecameForeground_Landroid_app_Activity_;
#pragma warning restore 0169


            static Delegate GetOnBecameForeground_Landroid_app_Activity_Handler ()
            {
                if (cb_onBecameForeground_Landroid_app_Activity_ == null) {
                    // Same lazy pattern as the background handler. The runtime reaches this method
                    // through the Register string on OnBecameForeground.
                    cb_onBecameForeground_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnBecameForeground_Landroid_app_Activity_);
                }
	        return cb_onBecameForeground_Landroid_app_Activity_;
            }

            static void n_OnBecameForeground_Landroid_app_Activity_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                global::Com.Galrinix.Foreground.IListener __this = global::Java.Lang.Object.GetObject<global::Com.Galrinix.Foreground.IListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                // The Activity argument is wrapped as borrowed, just like the Context in the
                // background callback.
                global::Android.App.Activity p0 = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_p0, JniHandleOwnership.DoNotTransfer);
                __this.OnBecameForeground (p0);
            }

            IntPtr id_onBecameForeground_Landroid_app_Activity_;
            public unsafe void OnBecameForeground (global::Android.App.Activity p0)
            {
                // This ID cache is separate from the background one, because each Java method has
                // its own ID.
                if (id_onBecameForeground_Landroid_app_Activity_ == IntPtr.Zero)
                    id_onBecameForeground_Landroid_app_Activity_ = JNIEnv.GetMethodID (class_ref, "onBecameForeground", "(Landroid/app/Activity;)V");
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onBecameForeground_Landroid_app_Activity_, __args);
            }

        }


        /// <summary>
        /// Carries the Context passed to onBecameBackground to C# event handlers.
        /// </summary>
        public class BecameBackgroundEventArgs : EventArgs
        {

            public BecameBackgroundEventArgs (Android.Content.Context p0)
            {
                this.p0 = p0;
            }

            Android.Content.Context p0;
            public Android.Content.Context P0 {
                get { return p0; }
            }
        }

        /// <summary>
        /// Carries the Activity passed to onBecameForeground to C# event handlers.
        /// </summary>
        public class BecameForegroundEventArgs : EventArgs
        {

            public BecameForegroundEventArgs (Android.App.Activity p0)
            {
                this.p0 = p0;
            }

            Android.App.Activity p0;
            public Android.App.Activity P0 {
                get { return p0; }
            }
        }

        /// <summary>
        /// The registered Java name makes each instance a real Java object implementing Listener.
        /// Java callbacks on that object arrive at the methods below.
        /// </summary>
        [global::Android.Runtime.Register ("mono/com/galrinix/Foreground_ListenerImplementor")]
        internal sealed class IListenerImplementor : global::Java.Lang.Object, IListener
        {

            /// <summary>
            /// This is the object reported as the sender of every event raised by this implementor.
            /// </summary>
            object sender;

            /// <summary>
            /// The Java peer is created with its no-argument constructor. FinishCreateInstance then
            /// completes it once the base class has bound the handle, and the sender is stored only
            /// after that.
            /// </summary>
            public IListenerImplementor (object sender)
                : base (
                    global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/galrinix/Foreground_ListenerImplementor", "()V"),
                    JniHandleOwnership.TransferLocalRef)
            {
                global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
                this.sender = sender;
            }

            /// <summary>
            /// The handler field is public and set directly. Combined delegates all run, in the
            /// order they were added.
            /// </summary>
            public EventHandler<BecameBackgroundEventArgs> OnBecameBackgroundHandler;

            public void OnBecameBackground (global::Android.Content.Context p0)
            {
                // The handler is copied into a local first, so a handler removed between the null
                // check and the call cannot cause a null invocation.
                EventHandler<BecameBackgroundEventArgs> __h = OnBecameBackgroundHandler;
                if (__h != null)
                    __h (sender, new BecameBackgroundEventArgs (p0));
            }

            public EventHandler<BecameForegroundEventArgs> OnBecameForegroundHandler;

            public void OnBecameForeground (global::Android.App.Activity p0)
            {
                // Same copy-then-check pattern as the background callback. With no handler
                // attached, the callback does nothing.
                EventHandler<BecameForegroundEventArgs> __h = OnBecameForegroundHandler;
                if (__h != null)
                    __h (sender, new BecameForegroundEventArgs (p0));
            }

            internal static bool __IsEmpty (IListenerImplementor value)
            {
                // Returns true only when both handler fields are null, for example after every
                // handler has been removed from both events.
                return value.OnBecameBackgroundHandler == null && value.OnBecameForegroundHandler == null;
            }
        }

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.galrinix']/class[@name='Foreground.Listener']"
        [Register ("com/galrinix/Foreground$Listener", "", "Com.Galrinix.Foreground/IListenerInvoker")]
        public interface IListener : IJavaObject, IJavaPeerable
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='Foreground.Listener']/method[@name='onBecameBackground' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
            [Register ("onBecameBackground", "(Landroid/content/Context;)V", "GetOnBecameBackground_Landroid_content_Context_Handler:Com.Galrinix.Foreground/IListenerInvoker, Com.Galrinix")]
            void OnBecameBackground (global::Android.Content.Context p0);

            // Metadata.xml XPath method reference: path="/api/package[@name='com.galrinix']/class[@name='Foreground.Listener']/method[@name='onBecameForeground' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
            [Register ("onBecameForeground", "(Landroid/app/Activity;)V", "GetOnBecameForeground_Landroid_app_Activity_Handler:Com.Galrinix.Foreground/IListenerInvoker, Com.Galrinix")]
            void OnBecameForeground (global::Android.App.Activity p0);
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.galrinix']/class[@name='Foreground']/constructor[@name='Foreground' and count(parameter)=0]"
        [Register (".ctor", "()V", "")]
        public unsafe Foreground () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // If a handle is already attached, the Java instance already exists, so a second one
            // is not created.
            if (Handle != IntPtr.Zero)
                return;

            try {
                // Passing this.GetType() lets creation account for a managed subclass of
                // Foreground, not only the bound type itself.
                JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
                // Takes ownership of the new local reference as this wrapper's handle.
                SetHandle(o.Handle, JniHandleOwnership.TransferLocalRef);
                // Runs the Java no-argument constructor on the instance whose handle was just
                // bound.
                _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
            } finally {
            }
        }
    }
}
