using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galrinix {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.galrinix']/interface[@name='GalriNixConversionListener']"
	[Register ("com/galrinix/GalriNixConversionListener", "", "Com.Galrinix.IGalriNixConversionListenerInvoker")]
	public interface IGalriNixConversionListener : IJavaObject, IJavaPeerable {
	}
}
