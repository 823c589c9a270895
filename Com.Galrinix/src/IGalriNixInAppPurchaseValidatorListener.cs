using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galrinix {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.galrinix']/interface[@name='GalriNixInAppPurchaseValidatorListener']"
	[Register ("com/galrinix/GalriNixInAppPurchaseValidatorListener", "", "Com.Galrinix.IGalriNixInAppPurchaseValidatorListenerInvoker")]
	public interface IGalriNixInAppPurchaseValidatorListener : IJavaObject, IJavaPeerable {
	}
}
