/*
 * Binds the abstract Java class BackgroundEvent, an AFEvent subclass, so C# can call its body,
 * proxyMode, readResponse and two trackingStopped methods and can override them. Calls from C# go
 * through the static _members table, which looks up each Java method by the name-and-signature key
 * in __id and invokes it virtually. Calls from Java into a managed override come back through the
 * handler named in each Register attribute; the handler builds and caches a delegate to the
 * matching n_ method, which finds the managed peer and forwards the call. BackgroundEventInvoker
 * gives the runtime a concrete type for wrapping Java instances of this abstract class.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galrinix.Internal.Model.Event {
    [global::Android.Runtime.Register ("com/galrinix/internal/model/event/BackgroundEvent", DoNotGenerateAcw=true)]
    public abstract class BackgroundEvent : global::Com.Galrinix.AFEvent {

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

        protected BackgroundEvent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Cached marshalling delegate for body; it stays null until GetBodyHandler is first called
        /// and is reused on every later call.
        /// </summary>
        static Delegate? cb_body;
#pragma warning disable 0169
        static Delegate GetBodyHandler ()
        {
            if (cb_body == null)
                cb_body = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Body);
            return cb_body;
        }

        /// <summary>
        /// Entry point for Java calls into a managed override of Body. It looks up the existing
        /// peer for native__this without taking ownership of that reference, then returns the
        /// override's string to the caller as a new Java string reference.
        /// </summary>
        static IntPtr n_Body (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Galrinix.Internal.Model.Event.BackgroundEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.NewString (__this.Body ());
        }
#pragma warning restore 0169

        [global::Android.Runtime.Register ("body", "()Ljava/lang/String;", "GetBodyHandler")]
        public virtual unsafe string? Body ()
        {
            const string __id = "body.()Ljava/lang/String;";
            // The key is the Java method name and its JNI signature joined by a dot;
            // ()Ljava/lang/String; means no arguments and a String result.
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            // TransferLocalRef lets GetString release the local reference after copying the text,
            // so repeated calls do not pile up local references; a null Java result gives null.
            return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        static Delegate? cb_proxyMode;
#pragma warning disable 0169
        static Delegate GetProxyModeHandler ()
        {
            if (cb_proxyMode == null)
                cb_proxyMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_ProxyMode);
            return cb_proxyMode;
        }

        static bool n_ProxyMode (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Galrinix.Internal.Model.Event.BackgroundEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.ProxyMode ();
        }
#pragma warning restore 0169

        [global::Android.Runtime.Register ("proxyMode", "()Z", "GetProxyModeHandler")]
        public virtual unsafe bool ProxyMode ()
        {
            const string __id = "proxyMode.()Z";
            // ()Z is a no-argument call returning a Java boolean, which the boolean invoke helper
            // returns directly with no reference to release.
            var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
            return __rm;
        }

        static Delegate? cb_readResponse;
#pragma warning disable 0169
        static Delegate GetReadResponseHandler ()
        {
            if (cb_readResponse == null)
                cb_readResponse = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_ReadResponse);
            return cb_readResponse;
        }

        static bool n_ReadResponse (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Galrinix.Internal.Model.Event.BackgroundEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.ReadResponse ();
        }
#pragma warning restore 0169

        [global::Android.Runtime.Register ("readResponse", "()Z", "GetReadResponseHandler")]
        public virtual unsafe bool ReadResponse ()
        {
            const string __id = "readResponse.()Z";
            var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
            return __rm;
        }

        static Delegate? cb_trackingStopped;
#pragma warning disable 0169
        static Delegate GetTrackingStoppedHandler ()
        {
            if (cb_trackingStopped == null)
                cb_trackingStopped = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_TrackingStopped);
            return cb_trackingStopped;
        }

        static bool n_TrackingStopped (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Galrinix.Internal.Model.Event.BackgroundEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.TrackingStopped ();
        }
#pragma warning restore 0169

        /// <summary>
        /// This overload and TrackingStopped(bool) share the Java name trackingStopped and differ
        /// only in their JNI signatures, ()Z and
        /// (Z)Lcom/galrinix/internal/model/event/BackgroundEvent;, which is why their handler
        /// fields carry different suffixes.
        /// </summary>
        [global::Android.Runtime.Register ("trackingStopped", "()Z", "GetTrackingStoppedHandler")]
        public virtual unsafe bool TrackingStopped ()
        {
            const string __id = "trackingStopped.()Z";
            var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
            return __rm;
        }

        static Delegate? cb_trackingStopped_Z;
#pragma warning disable 0169
        static Delegate GetTrackingStopped_ZHandler ()
        {
            if (cb_trackingStopped_Z == null)
                cb_trackingStopped_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_TrackingStopped_Z);
            return cb_trackingStopped_Z;
        }

        static IntPtr n_TrackingStopped_Z (IntPtr jnienv, IntPtr native__this, bool p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Galrinix.Internal.Model.Event.BackgroundEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // ToLocalJniHandle hands Java a fresh local reference to the returned object, or a
            // null reference when the override returns null.
            return JNIEnv.ToLocalJniHandle (__this.TrackingStopped (p0));
        }
#pragma warning restore 0169

        [global::Android.Runtime.Register ("trackingStopped", "(Z)Lcom/galrinix/internal/model/event/BackgroundEvent;", "GetTrackingStopped_ZHandler")]
        public virtual unsafe global::Com.Galrinix.Internal.Model.Event.BackgroundEvent? TrackingStopped (bool p0)
        {
            const string __id = "trackingStopped.(Z)Lcom/galrinix/internal/model/event/BackgroundEvent;";
            // A single argument slot on the stack holds the boolean, so the call allocates no
            // managed array.
            var __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (p0);
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
            // GetObject takes over the returned local reference and either reuses an existing
            // managed peer or wraps the Java object; a null handle yields null.
            return global::Java.Lang.Object.GetObject<global::Com.Galrinix.Internal.Model.Event.BackgroundEvent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Shared by every instance and by the static members above; it pairs the Java class name
        /// with BackgroundEvent so that method lookups resolve against that class.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/galrinix/internal/model/event/BackgroundEvent", typeof (BackgroundEvent));
    }

    /// <summary>
    /// Concrete counterpart the runtime can instantiate when a Java reference has to be presented
    /// as the abstract BackgroundEvent; it supplies only its own member table and type and inherits
    /// every method.
    /// </summary>
    [global::Android.Runtime.Register ("com/galrinix/internal/model/event/BackgroundEvent", DoNotGenerateAcw=true)]
    internal class BackgroundEventInvoker : BackgroundEvent {

        public BackgroundEventInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        static readonly JniPeerMembers _members = new XAPeerMembers ("com/galrinix/internal/model/event/BackgroundEvent", typeof (BackgroundEventInvoker));
    }
}
