/*
 * Binds the abstract Java class Purchase, which sits between BackgroundEvent and SdkServices and
 * adds no methods of its own. PurchaseInvoker is the concrete type the runtime can create when a
 * Java reference must be wrapped as a Purchase.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galrinix.Internal.Model.Event {
    [global::Android.Runtime.Register ("com/galrinix/internal/model/event/Purchase", DoNotGenerateAcw=true)]
    public abstract class Purchase : global::Com.Galrinix.Internal.Model.Event.BackgroundEvent {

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

        /// <summary>
        /// This protected constructor is the only one, so managed code cannot create a Java
        /// Purchase directly; it can only wrap an existing one or derive from this class.
        /// </summary>
        protected Purchase (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        static readonly JniPeerMembers _members = new XAPeerMembers ("com/galrinix/internal/model/event/Purchase", typeof (Purchase));
    }

    [global::Android.Runtime.Register ("com/galrinix/internal/model/event/Purchase", DoNotGenerateAcw=true)]
    internal class PurchaseInvoker : Purchase {

        /// <summary>
        /// Public so the runtime can construct it from a handle; it inherits every BackgroundEvent
        /// method unchanged.
        /// </summary>
        public PurchaseInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        static readonly JniPeerMembers _members = new XAPeerMembers ("com/galrinix/internal/model/event/Purchase", typeof (PurchaseInvoker));
    }
}
