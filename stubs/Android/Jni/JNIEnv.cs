// Stands in for Android.Runtime.JNIEnv, JavaDictionary<K,V> and JavaArray<T>: strings, arrays, maps and references
// handed to and from the stand-in JVM (JavaStandIns).
using System;
using System.Collections.Generic;
using System.Linq;
using Java.Interop;

namespace Android.Runtime
{
    public static unsafe class JNIEnv
    {
        static readonly List<string> methodIds = new List<string>();

        public static IntPtr NewString(string text) => JavaStandIns.NewLocal(text);

        public static string GetString(IntPtr value, JniHandleOwnership transfer)
        {
            var s = JavaStandIns.Deref(value)?.ToString();
            JavaStandIns.Release(value, transfer);
            return s;
        }

        public static void DeleteLocalRef(IntPtr jobject) => JavaStandIns.Delete(jobject, false);
        public static void DeleteGlobalRef(IntPtr jobject) => JavaStandIns.Delete(jobject, true);
        public static IntPtr NewGlobalRef(IntPtr jobject) => JavaStandIns.NewGlobal(JavaStandIns.Deref(jobject));
        public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : JavaStandIns.NewLocal(JavaStandIns.Deref(value.Handle));

        public static IntPtr NewArray(string[] array) => JavaStandIns.NewLocal(array?.Clone());
        public static IntPtr NewArray(byte[] array) => JavaStandIns.NewLocal(array?.Clone());
        public static void CopyArray(IntPtr src, string[] dest) => Array.Copy((Array)JavaStandIns.Deref(src), dest, dest.Length);
        public static void CopyArray(IntPtr src, byte[] dest) => Array.Copy((Array)JavaStandIns.Deref(src), dest, dest.Length);
        public static void CopyArray(byte[] src, IntPtr dest) => Array.Copy(src, (Array)JavaStandIns.Deref(dest), src.Length);

        public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
        {
            var java = (Array)JavaStandIns.Deref(array_ptr);
            JavaStandIns.Release(array_ptr, transfer);
            if (java == null) return null;
            var copy = Array.CreateInstance(element_type, java.Length);
            Array.Copy(java, copy, java.Length);
            return copy;
        }

        public static IntPtr GetObjectClass(IntPtr jobject) => JavaStandIns.NewLocal(JavaStandIns.ClassOf(JavaStandIns.Deref(jobject)));
        public static bool IsInstanceOf(IntPtr obj, IntPtr clazz) => JavaStandIns.ClassOf(JavaStandIns.Deref(obj)).IsAssignableTo((JavaClass)JavaStandIns.Deref(clazz));
        public static string GetClassNameFromInstance(IntPtr jobject) => JavaStandIns.ClassOf(JavaStandIns.Deref(jobject)).Name.Replace('/', '.');

        public static IntPtr GetMethodID(IntPtr kls, string name, string signature)
        {
            lock (methodIds) { methodIds.Add(name + "." + signature); return new IntPtr(methodIds.Count); }
        }

        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms)
        {
            string id;
            lock (methodIds) id = methodIds[(int)jmethod - 1];
            JavaStandIns.Call(JavaStandIns.Deref(jobject), null, id, (JniArgumentValue*)parms);
        }

        public static IntPtr StartCreateInstance(string jniClassName, string signature, params JValue[] constructorParameters)
            => JavaStandIns.NewLocal(JavaStandIns.Alloc(JavaStandIns.FindClass(jniClassName)));

        public static void FinishCreateInstance(IntPtr instance, string signature, params JValue[] constructorParameters)
        {
            fixed (JValue* args = constructorParameters)
                JavaStandIns.Call(JavaStandIns.Deref(instance), null, "<init>." + signature, (JniArgumentValue*)args);
        }
    }

    public static class JavaDictionary<K, V>
    {
        // A copy of the map as a new java/util/HashMap (keys and values as their Java objects).
        public static IntPtr ToLocalJniHandle(IDictionary<K, V> dictionary)
        {
            if (dictionary == null) return IntPtr.Zero;
            var map = new JavaHashMap();
            foreach (var e in dictionary) map[JavaStandIns.ToJava(e.Key)] = JavaStandIns.ToJava(e.Value);
            return JavaStandIns.NewLocal(map);
        }

        public static IDictionary<K, V> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            var map = (IDictionary<object, object>)JavaStandIns.Deref(handle);
            JavaStandIns.Release(handle, transfer);
            return map?.ToDictionary(e => (K)JavaStandIns.ToManaged(e.Key, typeof(K)), e => (V)JavaStandIns.ToManaged(e.Value, typeof(V)));
        }
    }

    public static class JavaArray<T>
    {
        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            var array = (Array)JavaStandIns.Deref(handle);
            JavaStandIns.Release(handle, transfer);
            return array?.Cast<object>().Select(o => (T)JavaStandIns.ToManaged(o, typeof(T))).ToList();
        }

        public static IntPtr ToLocalJniHandle(IList<T> value)
            => value == null ? IntPtr.Zero : JavaStandIns.NewLocal(typeof(T) == typeof(string) ? value.Cast<string>().ToArray() : value.Select(v => JavaStandIns.ToJava(v)).ToArray());
    }
}
