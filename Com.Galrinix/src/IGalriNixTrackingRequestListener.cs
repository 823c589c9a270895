using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galrinix {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.galrinix']/interface[@name='GalriNixTrackingRequestListener']"
	[Register ("com/galrinix/GalriNixTrackingRequestListener", "", "Com.Galrinix.IGalriNixTrackingRequestListenerInvoker")]
	public interface IGalriNixTrackingRequestListener : IJavaObject, IJavaPeerable {
	}
}
