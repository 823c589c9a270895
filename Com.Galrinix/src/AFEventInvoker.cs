/*
 * Concrete subclass used to wrap Java AFEvent objects, because AFEvent itself is abstract; its own
 * _members table names AFEventInvoker as the peer type, so its calls dispatch virtually to the
 * Java implementation.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galrinix {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.galrinix']/class[@name='AFEvent']"
	[global::Android.Runtime.Register ("com/galrinix/AFEvent", DoNotGenerateAcw=true)]
	internal class AFEventInvoker : AFEvent {

		public AFEventInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/galrinix/AFEvent", typeof (AFEventInvoker));
	}
}
