// Stands in for Mono.Android's small Java.Lang / Java.IO / Org.Json members the app names (JNI types live in Jni/).
using System;
using System.IO;

namespace Java.Lang
{
    public partial interface ICharSequence
    {
        int Length();
        string ToString();
    }

    // Java's Math, as far as the app calls it.
    public static partial class Math
    {
        public static double Ceil(double a) => System.Math.Ceiling(a);
    }

    public partial class Throwable : System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
    }

    public partial class RuntimeException : Throwable
    {
        public RuntimeException(string message) : base(message) { }
    }

    public partial class IllegalStateException : RuntimeException
    {
        public IllegalStateException(string message) : base(message) { }
    }

    public partial class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException(string message) : base(message) { }
    }
}

namespace Java.IO
{
    // A java.io.File: a path on the device's data folder.
    public partial class File : Java.Lang.Object
    {
        public File(string path) { AbsolutePath = path; }
        public File(File parent, string child) : this(Path.Combine(parent.AbsolutePath, child)) { }
        public string AbsolutePath { get; }
        public bool Exists() => System.IO.File.Exists(AbsolutePath) || Directory.Exists(AbsolutePath);
        public bool Mkdirs() { Directory.CreateDirectory(AbsolutePath); return true; }
        public override string ToString() => AbsolutePath;
    }
}

namespace Org.Json
{
    // Named only in a `using` of the app; the namespace needs a type.
    public partial class JSONObject : Java.Lang.Object { }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }
}
