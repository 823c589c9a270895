/*
 * Managed binding for the Java class com/galrinix/AFLogger and its nested Java enum LogLevel. Each
 * wrapper is tied to its Java class through the JNI class name in its Register attribute and in
 * its JniPeerMembers. A LogLevel value is what GalriNixLib.SetLogLevel takes.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galrinix {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.galrinix']/class[@name='AFLogger']"
	[global::Android.Runtime.Register ("com/galrinix/AFLogger", DoNotGenerateAcw=true)]
	public partial class AFLogger : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/galrinix/AFLogger", typeof (AFLogger));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime calls this to wrap an object that already exists in Java; transfer says
		/// whether the wrapper adopts the given JNI reference or makes its own.
		/// </summary>
		protected AFLogger (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.galrinix']/class[@name='AFLogger.LogLevel']"
		[global::Android.Runtime.Register ("com/galrinix/AFLogger$LogLevel", DoNotGenerateAcw=true)]
		public sealed partial class LogLevel : global::Java.Lang.Enum {
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/galrinix/AFLogger$LogLevel", typeof (LogLevel));

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal, so code outside this assembly cannot create a LogLevel; values only arise
			/// by wrapping Java enum objects.
			/// </summary>
			internal LogLevel (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}
	}
}
