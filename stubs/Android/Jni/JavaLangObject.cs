// Stands in for Mono.Android's Java.Lang.Object: the managed peer of a Java object held by the stand-in JVM (JavaStandIns).
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    [Register("java/lang/Object", DoNotGenerateAcw = true)]
    public partial class Object : IJavaObject, IJavaPeerable, IDisposable
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));
        IntPtr handle;
        bool javaSidePending;

        // A managed-first object: its Java side (as an ACW would be) is allocated when it first crosses into Java.
        public Object() => javaSidePending = true;

        public Object(IntPtr handle, JniHandleOwnership transfer) => SetHandle(handle, transfer);

        public IntPtr Handle
        {
            get
            {
                if (javaSidePending) SetHandle(JavaStandIns.NewPeerObject(GetType()), JniHandleOwnership.TransferLocalRef);
                return handle;
            }
        }

        public JniObjectReference PeerReference => new JniObjectReference(Handle, JniObjectReferenceType.Global);
        public virtual JniPeerMembers JniPeerMembers => _members;
        protected virtual IntPtr ThresholdClass => JniPeerMembers.JniPeerType.PeerReference.Handle;
        protected virtual Type ThresholdType => JniPeerMembers.ManagedPeerType;
        internal Type GetThresholdType() => ThresholdType;

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            javaSidePending = false;
            if (handle != IntPtr.Zero) JavaStandIns.ReleasePeer(this, handle);
            handle = JavaStandIns.AttachPeer(this, value, transfer);
        }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
            => JavaStandIns.GetObject<T>(handle, transfer);

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
            => JavaStandIns.GetObject<T>(handle, transfer);

        public static implicit operator Object(string value) => value == null ? null : new String(value);

        public override string ToString() => handle == IntPtr.Zero ? base.ToString() : JavaStandIns.JavaToString(handle);

        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }

        protected virtual void Dispose(bool disposing)
        {
            javaSidePending = false;
            if (handle == IntPtr.Zero) return;
            JavaStandIns.ReleasePeer(this, handle);
            handle = IntPtr.Zero;
        }
    }

    // Stands in for Java.Lang.String: the peer of a java/lang/String (the app's string -> Object conversion makes these).
    [Register("java/lang/String", DoNotGenerateAcw = true)]
    public sealed partial class String : Object
    {
        public String(string value) : base(JNIEnv.NewString(value), JniHandleOwnership.TransferLocalRef) { }
        internal String(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    // Stands in for Java.Lang.Boolean (a boxed java/lang/Boolean).
    [Register("java/lang/Boolean", DoNotGenerateAcw = true)]
    public sealed partial class Boolean : Object
    {
        public Boolean(bool value) : base(JavaStandIns.NewLocal(value), JniHandleOwnership.TransferLocalRef) { }
        internal Boolean(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public bool BooleanValue() => (bool)JavaStandIns.Deref(Handle);
    }

    // Stands in for Java.Lang.Enum, the base of bound Java enums.
    [Register("java/lang/Enum", DoNotGenerateAcw = true)]
    public abstract partial class Enum : Object
    {
        protected Enum(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
}

namespace Java.Util
{
    // Stands in for Java.Util.HashMap: the peer of a java/util/HashMap (Java side: Java.Interop.JavaHashMap).
    [Register("java/util/HashMap", DoNotGenerateAcw = true)]
    public partial class HashMap : Java.Lang.Object
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("java/util/HashMap", typeof(HashMap));
        public override JniPeerMembers JniPeerMembers => _members;
        protected override Type ThresholdType => _members.ManagedPeerType;
        protected HashMap(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
}

namespace Java.Net
{
    // Stands in for Java.Net.URI: the peer of a java/net/URI (Java side: System.Uri).
    [Register("java/net/URI", DoNotGenerateAcw = true)]
    public sealed partial class URI : Java.Lang.Object
    {
        public URI(string str) : base(JavaStandIns.NewLocal(new Uri(str, UriKind.RelativeOrAbsolute)), JniHandleOwnership.TransferLocalRef) { }
        internal URI(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
}
