/*
 * Binds the Java class ProxyEvent, a concrete BackgroundEvent, and adds an overload body(String)
 * that returns a BackgroundEvent. Calls from C# marshal the string argument into a temporary Java
 * string, invoke the Java method through _members and wrap the result. Calls from Java into a
 * managed override arrive through the cached handler delegate and n_Body_Ljava_lang_String_.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galrinix.Internal.Model.Event {
    [global::Android.Runtime.Register ("com/galrinix/internal/model/event/ProxyEvent", DoNotGenerateAcw=true)]
    public class ProxyEvent : global::Com.Galrinix.Internal.Model.Event.BackgroundEvent {

        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        protected ProxyEvent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        [global::Android.Runtime.Register (".ctor", "()V", "")]
        public unsafe ProxyEvent () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

            var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
            SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
        }

        static Delegate? cb_body_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetBody_Ljava_lang_String_Handler ()
        {
            if (cb_body_Ljava_lang_String_ == null)
                cb_body_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Body_Ljava_lang_String_);
            return cb_body_Ljava_lang_String_;
        }

        /// <summary>
        /// The Java caller keeps ownership of native_p0, hence DoNotTransfer; the string is copied
        /// into managed text before the override runs.
        /// </summary>
        static IntPtr n_Body_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Galrinix.Internal.Model.Event.ProxyEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            // The returned local reference becomes Java's result; a null return becomes a null
            // reference.
            return JNIEnv.ToLocalJniHandle (__this.Body (p0));
        }
#pragma warning restore 0169

        [global::Android.Runtime.Register ("body", "(Ljava/lang/String;)Lcom/galrinix/internal/model/event/BackgroundEvent;", "GetBody_Ljava_lang_String_Handler")]
        public virtual unsafe global::Com.Galrinix.Internal.Model.Event.BackgroundEvent? Body (string? p0)
        {
            const string __id = "body.(Ljava/lang/String;)Lcom/galrinix/internal/model/event/BackgroundEvent;";
            // NewString creates a local reference that has to be released after the call; a null
            // p0 is passed to Java as null.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                // The result is wrapped before the finally block runs, so the argument reference
                // is deleted only after both the call and the conversion are done.
                return global::Java.Lang.Object.GetObject<global::Com.Galrinix.Internal.Model.Event.BackgroundEvent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Runs whether the call returns or throws, so an exception from Java does not leak
                // the argument's local reference.
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        static readonly JniPeerMembers _members = new XAPeerMembers ("com/galrinix/internal/model/event/ProxyEvent", typeof (ProxyEvent));
    }
}
