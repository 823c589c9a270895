/*
 * Exposes com/galrinix/internal/model/event/InAppEvent to C# as an AFEvent subclass with no
 * members beyond creation, wrapping and JNI bookkeeping. The static _members entry pairs the Java
 * class name with InAppEvent, and all instance creation goes through it.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galrinix.Internal.Model.Event {
    [global::Android.Runtime.Register ("com/galrinix/internal/model/event/InAppEvent", DoNotGenerateAcw=true)]
    public class InAppEvent : global::Com.Galrinix.AFEvent {

        /// <summary>
        /// Raw handle of the Java class, read from the shared member table.
        /// </summary>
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

        protected InAppEvent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Binds to the Java no-argument constructor, signature ()V, which both creation steps
        /// below name.
        /// </summary>
        [global::Android.Runtime.Register (".ctor", "()V", "")]
        public unsafe InAppEvent () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

            var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
            SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
        }

        static readonly JniPeerMembers _members = new XAPeerMembers ("com/galrinix/internal/model/event/InAppEvent", typeof (InAppEvent));
    }
}
