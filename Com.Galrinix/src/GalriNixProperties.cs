/*
 * Managed binding for the Java class com/galrinix/GalriNixProperties and its nested Java enum
 * EmailsCryptType, the type GalriNixLib.SetUserEmails takes before its address list. Each wrapper
 * only wraps an existing Java object through its handle constructor. Its JniPeerMembers, keyed by
 * the JNI class name, is how the runtime reaches the Java class.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galrinix {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixProperties']"
	[global::Android.Runtime.Register ("com/galrinix/GalriNixProperties", DoNotGenerateAcw=true)]
	public partial class GalriNixProperties : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/galrinix/GalriNixProperties", typeof (GalriNixProperties));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected GalriNixProperties (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.galrinix']/class[@name='GalriNixProperties.EmailsCryptType']"
		[global::Android.Runtime.Register ("com/galrinix/GalriNixProperties$EmailsCryptType", DoNotGenerateAcw=true)]
		public sealed partial class EmailsCryptType : global::Java.Lang.Enum {
			/// <summary>
			/// The $ in the JNI name is how Java spells a nested class; the name is looked up only
			/// at run time, so a mismatch cannot show up any earlier.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/galrinix/GalriNixProperties$EmailsCryptType", typeof (EmailsCryptType));

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal, so only wrapping by the runtime inside this assembly creates
			/// EmailsCryptType values.
			/// </summary>
			internal EmailsCryptType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}
	}
}
