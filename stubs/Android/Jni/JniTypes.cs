// Stands in for the Java.Interop / Android.Runtime value types and attributes that bindings are written against.
using System;
using System.Runtime.InteropServices;

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor
        | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) => Name = name;
        public RegisterAttribute(string name, string signature, string connector) { Name = name; Signature = signature; Connector = connector; }
        public string Name { get; }
        public string Signature { get; set; }
        public string Connector { get; set; }
        public bool DoNotGenerateAcw { get; set; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
        public bool Conditional;
    }

    // A JNI jvalue as Android.Runtime passes it to JNIEnv.Call*Method.
    [StructLayout(LayoutKind.Explicit)]
    public struct JValue
    {
        [FieldOffset(0)] internal Java.Interop.JniArgumentValue value;
        public JValue(IntPtr l) => value = new Java.Interop.JniArgumentValue(l);
        public JValue(bool z) => value = new Java.Interop.JniArgumentValue(z);
        public JValue(int i) => value = new Java.Interop.JniArgumentValue(i);
        public JValue(long j) => value = new Java.Interop.JniArgumentValue(j);
        public JValue(double d) => value = new Java.Interop.JniArgumentValue(d);
    }

    public static class JNINativeWrapper
    {
        // Callbacks into managed code are plain delegate calls here.
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }
}

namespace Java.Interop
{
    public interface IJavaPeerable : IDisposable
    {
        JniObjectReference PeerReference { get; }
        JniPeerMembers JniPeerMembers { get; }
    }

    public enum JniObjectReferenceType { Invalid = 0, Local = 1, Global = 2, WeakGlobal = 3 }

    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle, JniObjectReferenceType type = JniObjectReferenceType.Invalid) { Handle = handle; Type = type; }
        public IntPtr Handle { get; }
        public JniObjectReferenceType Type { get; }
        public bool IsValid => Handle != IntPtr.Zero;
    }

    // A JNI jvalue union.
    [StructLayout(LayoutKind.Explicit)]
    public struct JniArgumentValue
    {
        [FieldOffset(0)] internal bool z;
        [FieldOffset(0)] internal sbyte b;
        [FieldOffset(0)] internal char c;
        [FieldOffset(0)] internal short s;
        [FieldOffset(0)] internal int i;
        [FieldOffset(0)] internal long j;
        [FieldOffset(0)] internal float f;
        [FieldOffset(0)] internal double d;
        [FieldOffset(0)] internal IntPtr l;
        public JniArgumentValue(bool value) : this() => z = value;
        public JniArgumentValue(sbyte value) : this() => b = value;
        public JniArgumentValue(char value) : this() => c = value;
        public JniArgumentValue(short value) : this() => s = value;
        public JniArgumentValue(int value) : this() => i = value;
        public JniArgumentValue(long value) : this() => j = value;
        public JniArgumentValue(float value) : this() => f = value;
        public JniArgumentValue(double value) : this() => d = value;
        public JniArgumentValue(IntPtr value) : this() => l = value;
        public JniArgumentValue(JniObjectReference value) : this() => l = value.Handle;
    }

    // The argument list of a call: bindings pass a JniArgumentValue* (or null), which converts to this.
    public sealed unsafe class JniArgumentValues
    {
        internal readonly JniArgumentValue* Values;
        JniArgumentValues(JniArgumentValue* values) => Values = values;
        public static implicit operator JniArgumentValues(JniArgumentValue* values) => values == null ? null : new JniArgumentValues(values);
    }

    // The class of a peer type, looked up in the stand-in JVM.
    public sealed class JniType
    {
        internal JniType(JavaClass type) { Class = type; PeerReference = new JniObjectReference(JavaStandIns.NewGlobal(type), JniObjectReferenceType.Global); }
        internal JavaClass Class { get; }
        public string Name => Class.Name;
        public JniObjectReference PeerReference { get; }
    }

    public static class TypeManager
    {
        /// <summary>
        /// The body is empty, so the packages and lookups are dropped, whereas Mono.Android's
        /// TypeManager keeps them for mapping Java class names to managed types.
        /// </summary>
        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups) { }
        public static string LookupTypeMapping(string[] mappings, string javaType)
        {
            foreach (var m in mappings)
                if (m.StartsWith(javaType + ":", StringComparison.Ordinal)) return m.Substring(javaType.Length + 1);
            return null;
        }
    }
}
