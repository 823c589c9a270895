// Stands in for the Java VM behind JNI: Java classes (stand-in C# types registered under their JNI names), the table of
// local and global references to Java objects, the Java object -> managed peer map, and calls by "name.signature".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Android.Runtime;

namespace Java.Interop
{
    // Marks a C# class as the stand-in of a Java class; its public members are the Java methods and fields by name
    // (constructors are <init>). Its superclass is the class of its C# base type.
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class JavaStandInAttribute : Attribute
    {
        public JavaStandInAttribute(string jniName) => JniName = jniName;
        public string JniName { get; }
    }

    // Names the assembly that holds a binding's Java side (as a binding carries its .jar); loaded when a class is looked up.
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class JavaStandInAssemblyAttribute : Attribute
    {
        public JavaStandInAssemblyAttribute(string assemblyName) => AssemblyName = assemblyName;
        public string AssemblyName { get; }
    }

    // A Java class (also the java/lang/Class object).
    public sealed class JavaClass
    {
        JavaClass super;
        internal JavaClass(string name, Type standIn, JavaClass super, string[] interfaces) { Name = name; StandIn = standIn; this.super = super; Interfaces = interfaces; }
        public string Name { get; }
        // The C# type the class's objects are made of.
        public Type StandIn { get; }
        public JavaClass Super => super ??= StandIn == typeof(object) ? null : JavaStandIns.ClassForClr(StandIn.BaseType);
        internal string[] Interfaces { get; }
        public bool IsAssignableTo(JavaClass other)
        {
            for (var c = this; c != null; c = c.Super)
                if (c == other || c.Interfaces.Contains(other.Name)) return true;
            return false;
        }
        public override string ToString() => Name;
    }

    // A Java object of a class that has no stand-in type of its own (e.g. the Java side of a managed-first peer).
    public sealed class JavaObject
    {
        public override string ToString() => JavaStandIns.ClassOf(this).Name.Replace('/', '.') + "@" + RuntimeHelpers.GetHashCode(this).ToString("x");
    }

    // java/util/HashMap
    public class JavaHashMap : Dictionary<object, object>
    {
        public override string ToString() => "{" + string.Join(", ", this.Select(e => e.Key + "=" + (e.Value ?? "null"))) + "}";
    }

    public static unsafe class JavaStandIns
    {
        static readonly object gate = new object();
        static readonly Dictionary<string, JavaClass> classes = new Dictionary<string, JavaClass>();
        static readonly Dictionary<Type, JavaClass> classOfType = new Dictionary<Type, JavaClass>();
        static readonly Dictionary<Type, JavaClass> classOfPeerType = new Dictionary<Type, JavaClass>();
        static readonly ConditionalWeakTable<object, JavaClass> classOfObject = new ConditionalWeakTable<object, JavaClass>();
        static readonly Dictionary<IntPtr, (object Target, bool Global)> refs = new Dictionary<IntPtr, (object, bool)>();
        static readonly Dictionary<object, Java.Lang.Object> peers = new Dictionary<object, Java.Lang.Object>(ReferenceEqualityComparer.Instance);
        static readonly Dictionary<string, Type> peerTypes = new Dictionary<string, Type>();
        static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();
        static long lastRef;

        static JavaStandIns()
        {
            Register("java/lang/Object", typeof(object));
            // Java strings are plain .NET strings here, and Java boxed types are the C# primitives
            // themselves, so a java/lang/Integer object is just a boxed int rather than an object
            // of its own class.
            Register("java/lang/String", typeof(string));
            Register("java/lang/Boolean", typeof(bool));
            Register("java/lang/Integer", typeof(int));
            Register("java/lang/Long", typeof(long));
            Register("java/lang/Double", typeof(double));
            Register("java/lang/Float", typeof(float));
            Register("java/lang/Class", typeof(JavaClass));
            Register("java/util/HashMap", typeof(JavaHashMap));
            Register("java/net/URI", typeof(Uri));
            Register("[Ljava/lang/String;", typeof(string[]));
            Register("[B", typeof(byte[]));
        }

        public static int LocalRefCount { get; private set; }
        public static int GlobalRefCount { get; private set; }

        public static void Register(string jniClassName, Type standInType)
        {
            lock (gate) classOfType[standInType] = classes[jniClassName] = new JavaClass(jniClassName, standInType, null, Array.Empty<string>());
        }

        // --- classes ---

        public static JavaClass FindClass(string name)
        {
            var type = StandInClass(name);
            if (type != null) return type;
            var peer = PeerType(name);
            return peer != null ? ClassForPeerType(peer) : throw new TypeLoadException("java.lang.NoClassDefFoundError: " + name);
        }

        static JavaClass StandInClass(string name)
        {
            lock (gate)
            {
                if (classes.TryGetValue(name, out var type)) return type;
                ScanAssemblies();
                return classes.TryGetValue(name, out type) ? type : null;
            }
        }

        internal static JavaClass ClassForClr(Type type)
        {
            lock (gate)
                for (; type != null; type = type.BaseType)
                    if (classOfType.TryGetValue(type, out var c)) return c;
            return null;
        }

        public static JavaClass ClassOf(object o) => classOfObject.TryGetValue(o, out var c) ? c : ClassForClr(o.GetType());

        // The Java class of a managed peer type: its registered Java class, or one made for it (as an ACW would be).
        public static JavaClass ClassForPeerType(Type type)
        {
            if (type == null || type == typeof(Java.Lang.Object)) return ClassForClr(typeof(object));
            lock (gate)
            {
                if (classOfPeerType.TryGetValue(type, out var c)) return c;
                var name = type.GetCustomAttribute<RegisterAttribute>(false)?.Name;
                c = name == null ? null : StandInClass(name);
                if (c == null)
                {
                    var super = ClassForPeerType(type.IsInterface ? null : type.BaseType);
                    var interfaces = type.GetInterfaces().Select(i => i.GetCustomAttribute<RegisterAttribute>(false)?.Name).Where(n => n != null).ToArray();
                    name ??= "mono/" + type.FullName.Replace('.', '/').Replace('+', '_');
                    c = classes[name] = new JavaClass(name, super.StandIn == typeof(object) ? typeof(JavaObject) : super.StandIn, super, interfaces);
                }
                return classOfPeerType[type] = c;
            }
        }

        // Managed types registered under a JNI name ([Register] on the type); bound type preferred over its Invoker/Implementor.
        static Type PeerType(string name)
        {
            lock (gate)
            {
                ScanAssemblies();
                return peerTypes.TryGetValue(name, out var t) ? t : null;
            }
        }

        static void ScanAssemblies()
        {
            for (bool again = true; again;)
            {
                again = false;
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (!scanned.Add(asm) || (asm != typeof(JavaStandIns).Assembly && !asm.GetReferencedAssemblies().Any(a => a.Name == typeof(JavaStandIns).Assembly.GetName().Name))) continue;
                    foreach (var a in asm.GetCustomAttributes<JavaStandInAssemblyAttribute>())
                        if (!AppDomain.CurrentDomain.GetAssemblies().Any(x => x.GetName().Name == a.AssemblyName)) { Assembly.Load(a.AssemblyName); again = true; }
                    Type[] types;
                    try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                    foreach (var t in types)
                    {
                        if (t.GetCustomAttribute<JavaStandInAttribute>(false) is { } s) Register(s.JniName, t);
                        if (t.GetCustomAttribute<RegisterAttribute>(false) is { } r && (!peerTypes.TryGetValue(r.Name, out var old) || Secondary(old) && !Secondary(t)))
                            peerTypes[r.Name] = t;
                    }
                }
            }
        }

        static bool Secondary(Type t) => t.Name.EndsWith("Invoker") || t.Name.EndsWith("Implementor") || t.IsDefined(typeof(ObsoleteAttribute), false);

        // --- references ---

        static IntPtr Add(object o, bool global)
        {
            if (o == null) return IntPtr.Zero;
            lock (gate)
            {
                // Handles are not addresses as in a real VM but a running count times four, plus 1
                // for a local or 2 for a global reference, so no handle is reused after deletion;
                // the third reference made, if global, is 3 * 4 + 2 = 14.
                var h = new IntPtr(++lastRef * 4 + (global ? 2 : 1));
                refs[h] = (o, global);
                if (global) GlobalRefCount++; else LocalRefCount++;
                return h;
            }
        }

        public static IntPtr NewLocal(object o) => Add(o, false);
        public static IntPtr NewGlobal(object o) => Add(o, true);

        public static object Deref(IntPtr h)
        {
            if (h == IntPtr.Zero) return null;
            lock (gate) return refs.TryGetValue(h, out var r) ? r.Target : throw new InvalidOperationException($"JNI ERROR: use of invalid jobject 0x{h:x}");
        }

        public static void Delete(IntPtr h, bool global)
        {
            if (h == IntPtr.Zero) return;
            lock (gate)
            {
                // A bad handle, or one of the wrong kind, throws here with a message in the style
                // of CheckJNI, where an Android VM running CheckJNI aborts the process instead.
                if (!refs.TryGetValue(h, out var r) || r.Global != global) throw new InvalidOperationException($"JNI ERROR: delete of invalid {(global ? "global" : "local")} reference 0x{h:x}");
                refs.Remove(h);
                if (global) GlobalRefCount--; else LocalRefCount--;
            }
        }

        public static void Release(IntPtr h, JniHandleOwnership transfer)
        {
            if (transfer != JniHandleOwnership.DoNotTransfer) Delete(h, transfer == JniHandleOwnership.TransferGlobalRef);
        }

        // --- peers ---

        internal static IntPtr AttachPeer(Java.Lang.Object peer, IntPtr h, JniHandleOwnership transfer)
        {
            if (h == IntPtr.Zero) return IntPtr.Zero;
            var target = Deref(h);
            var global = NewGlobal(target);
            lock (gate) peers.TryAdd(target, peer);
            Release(h, transfer);
            return global;
        }

        internal static void ReleasePeer(Java.Lang.Object peer, IntPtr h)
        {
            var target = Deref(h);
            lock (gate) if (peers.TryGetValue(target, out var p) && p == peer) peers.Remove(target);
            Delete(h, true);
        }

        public static IntPtr NewPeerObject(Type managedType)
        {
            var o = Alloc(ClassForPeerType(managedType));
            if (o is not JavaObject) Call(o, null, "<init>.()V", null);
            return NewLocal(o);
        }

        public static T GetObject<T>(IntPtr h, JniHandleOwnership transfer) where T : class => (T)GetObject(h, transfer, typeof(T));

        public static object GetObject(IntPtr h, JniHandleOwnership transfer, Type wanted)
        {
            if (h == IntPtr.Zero) return null;
            var target = Deref(h);
            Java.Lang.Object peer;
            lock (gate) peers.TryGetValue(target, out peer);
            if (peer == null || !wanted.IsInstanceOfType(peer))
            {
                var type = Concrete(wanted);
                for (var c = ClassOf(target); c != null; c = c.Super)
                    if (PeerType(c.Name) is { } t && wanted.IsAssignableFrom(t)) { type = Concrete(t); break; }
                peer = (Java.Lang.Object)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { h, JniHandleOwnership.DoNotTransfer }, null);
            }
            Release(h, transfer);
            return peer;
        }

        static Type Concrete(Type t) => t.IsAbstract || t.IsInterface ? t.Assembly.GetType(t.FullName + "Invoker") ?? throw new InvalidCastException("no Invoker for " + t) : t;

        // Java object <-> managed value (for maps, arrays and boxed values).
        public static object ToJava(object value) => value is IJavaObject j ? Deref(j.Handle) : value;

        public static object FromJava(object o, Type wanted)
        {
            if (o == null) return wanted.IsValueType ? Activator.CreateInstance(wanted) : null;
            if (wanted.IsInstanceOfType(o)) return o;
            if (wanted == typeof(string)) return o.ToString();
            return typeof(IJavaObject).IsAssignableFrom(wanted) ? GetObject(NewLocal(o), JniHandleOwnership.TransferLocalRef, wanted) : Convert.ChangeType(o, wanted);
        }

        // A Java object as a managed value: strings and boxed primitives as they are, other objects as their peers.
        public static object ToManaged(object o, Type wanted)
            => wanted == typeof(object) && o != null && !(o is string || o.GetType().IsPrimitive) ? FromJava(o, typeof(Java.Lang.Object)) : FromJava(o, wanted);

        internal static string JavaToString(IntPtr h) => Deref(h)?.ToString();

        // --- calls ---

        public static object Alloc(JavaClass type)
        {
            var o = type.StandIn == typeof(JavaObject) ? new JavaObject() : RuntimeHelpers.GetUninitializedObject(type.StandIn);
            if (ClassForClr(o.GetType()) != type) classOfObject.AddOrUpdate(o, type);
            return o;
        }

        static (string Name, List<string> Params, string Return) Parse(string id)
        {
            int dot = id.IndexOf('.'), close = id.LastIndexOf(')');
            var ps = new List<string>();
            for (int i = dot + 2; i < close;)
            {
                int start = i;
                while (id[i] == '[') i++;
                i = id[i] == 'L' ? id.IndexOf(';', i) + 1 : i + 1;
                ps.Add(id.Substring(start, i - start));
            }
            return (id.Substring(0, dot), ps, id.Substring(close + 1));
        }

        static object Decode(string sig, JniArgumentValue v) => sig[0] switch
        {
            'Z' => v.z, 'B' => v.b, 'C' => v.c, 'S' => v.s, 'I' => v.i, 'J' => v.j, 'F' => v.f, 'D' => v.d,
            _ => Deref(v.l),
        };

        // Calls the method (or constructor "<init>") "name.(args)ret" on target, or the static method on type when target is null.
        public static object Call(object target, JavaClass type, string id, JniArgumentValue* args)
        {
            var (name, ps, ret) = Parse(id);
            var values = ps.Select((p, i) => args == null ? null : Decode(p, args[i])).ToArray();
            var clr = target?.GetType() ?? type.StandIn;
            var flags = BindingFlags.Public | (target == null ? BindingFlags.Static | BindingFlags.FlattenHierarchy : BindingFlags.Instance);
            MethodBase m = name == "<init>"
                ? Pick(clr.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance), values)
                : Pick(clr.GetMethods(flags).Where(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase)), values);
            if (m == null)
            {
                // A no-argument constructor call on a type without such a constructor does nothing
                // and returns null, where JNI would raise NoSuchMethodError.
                if (name == "<init>" && values.Length == 0) return null;
                throw new MissingMethodException($"java.lang.NoSuchMethodError: {(target == null ? type : ClassOf(target))}.{id}");
            }
            var pars = m.GetParameters();
            for (int i = 0; i < values.Length; i++) values[i] = FromJava(values[i], pars[i].ParameterType);
            // An exception thrown by the invoked member surfaces as itself, with its stack trace
            // kept, rather than being left pending for the caller to check as a JNI call would
            // leave it.
            try { return m.Invoke(target, values); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        static MethodBase Pick(IEnumerable<MethodBase> candidates, object[] values)
            => candidates.Where(c => c.GetParameters().Length == values.Length)
                .OrderByDescending(c => c.GetParameters().Zip(values, (p, v) => v == null || p.ParameterType.IsInstanceOfType(v)).Count(ok => ok))
                .FirstOrDefault();

        // Fields "name.sig": a public field or property of the stand-in type.
        static MemberInfo Field(object target, JavaClass type, string id)
        {
            // Field lookup uses only the name before the dot: the type in the signature is
            // ignored, and a public property of that name also serves, which JNI's GetFieldID
            // would not accept.
            var name = id.Substring(0, id.IndexOf('.'));
            var flags = BindingFlags.Public | (target == null ? BindingFlags.Static | BindingFlags.FlattenHierarchy : BindingFlags.Instance);
            var clr = target?.GetType() ?? type.StandIn;
            return (MemberInfo)clr.GetField(name, flags) ?? clr.GetProperty(name, flags)
                ?? throw new MissingFieldException($"java.lang.NoSuchFieldError: {(target == null ? type : ClassOf(target))}.{id}");
        }

        public static object GetField(object target, JavaClass type, string id)
            => Field(target, type, id) is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)Field(target, type, id)).GetValue(target);

        public static void SetField(object target, JavaClass type, string id, object value)
        {
            var m = Field(target, type, id);
            if (m is FieldInfo f) f.SetValue(target, FromJava(value, f.FieldType));
            else ((PropertyInfo)m).SetValue(target, FromJava(value, ((PropertyInfo)m).PropertyType));
        }
    }
}
