// Stands in for Java.Interop.JniPeerMembers (and Android.Runtime.XAPeerMembers): a bound type's calls into its Java class,
// by "name.signature", dispatched to the stand-in JVM (JavaStandIns).
using System;
using Java.Interop;

namespace Java.Interop
{
    public unsafe class JniPeerMembers
    {
        readonly string jniPeerTypeName;
        JniType jniPeerType;

        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            this.jniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            InstanceMethods = new JniInstanceMethods(this);
            StaticMethods = new JniStaticMethods(this);
            InstanceFields = new JniInstanceFields();
            StaticFields = new JniStaticFields(this);
        }

        public Type ManagedPeerType { get; }
        // Looked up on first use, so touching a bound type never fails for want of its Java class.
        public JniType JniPeerType => jniPeerType ??= new JniType(JavaStandIns.FindClass(jniPeerTypeName));
        public JniInstanceMethods InstanceMethods { get; }
        public JniStaticMethods StaticMethods { get; }
        public JniInstanceFields InstanceFields { get; }
        public JniStaticFields StaticFields { get; }

        static JniArgumentValue* Args(JniArgumentValues parameters) => parameters == null ? null : parameters.Values;
        static object Self(IJavaPeerable self) => JavaStandIns.Deref(self.PeerReference.Handle);
        static JniObjectReference Local(object value) => new JniObjectReference(JavaStandIns.NewLocal(value), JniObjectReferenceType.Local);

        public sealed class JniInstanceMethods
        {
            readonly JniPeerMembers members;
            internal JniInstanceMethods(JniPeerMembers members) => this.members = members;

            object Call(string id, IJavaPeerable self, JniArgumentValues args) => JavaStandIns.Call(Self(self), null, id, Args(args));

            public void InvokeAbstractVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValues parameters) => Call(encodedMember, self, parameters);
            public JniObjectReference InvokeAbstractObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValues parameters) => Local(Call(encodedMember, self, parameters));
            public bool InvokeAbstractBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValues parameters) => (bool)Call(encodedMember, self, parameters);
            /// <summary>
            /// The abstract and virtual forms share one path here, whereas Java.Interop's virtual
            /// form calls non-virtually on the bound Java class when the peer is an instance of a
            /// managed subclass, so a Java override is not reached through it.
            /// </summary>
            public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValues parameters) => Call(encodedMember, self, parameters);
            public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValues parameters) => Local(Call(encodedMember, self, parameters));
            public bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValues parameters) => (bool)Call(encodedMember, self, parameters);

            // Allocates the Java object: of the bound class, or of a class made for a managed subclass.
            public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValues parameters)
            {
                var type = declaringType == members.ManagedPeerType ? members.JniPeerType.Class : JavaStandIns.ClassForPeerType(declaringType);
                return Local(JavaStandIns.Alloc(type));
            }

            public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValues parameters)
                => JavaStandIns.Call(Self(self), null, "<init>." + constructorSignature, Args(parameters));
        }

        public sealed class JniStaticMethods
        {
            readonly JniPeerMembers members;
            internal JniStaticMethods(JniPeerMembers members) => this.members = members;

            public JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValues parameters)
                => Local(JavaStandIns.Call(null, members.JniPeerType.Class, encodedMember, Args(parameters)));
        }

        public sealed class JniInstanceFields
        {
            public JniObjectReference GetObjectValue(string encodedMember, IJavaPeerable self) => Local(JavaStandIns.GetField(Self(self), null, encodedMember));
            public int GetInt32Value(string encodedMember, IJavaPeerable self) => Convert.ToInt32(JavaStandIns.GetField(Self(self), null, encodedMember));
            public void SetValue(string encodedMember, IJavaPeerable self, JniObjectReference value) => JavaStandIns.SetField(Self(self), null, encodedMember, JavaStandIns.Deref(value.Handle));
            public void SetValue(string encodedMember, IJavaPeerable self, int value) => JavaStandIns.SetField(Self(self), null, encodedMember, value);
        }

        public sealed class JniStaticFields
        {
            readonly JniPeerMembers members;
            internal JniStaticFields(JniPeerMembers members) => this.members = members;

            public JniObjectReference GetObjectValue(string encodedMember) => Local(JavaStandIns.GetField(null, members.JniPeerType.Class, encodedMember));
            public long GetInt64Value(string encodedMember) => Convert.ToInt64(JavaStandIns.GetField(null, members.JniPeerType.Class, encodedMember));
            public void SetValue(string encodedMember, JniObjectReference value) => JavaStandIns.SetField(null, members.JniPeerType.Class, encodedMember, JavaStandIns.Deref(value.Handle));
            public void SetValue(string encodedMember, long value) => JavaStandIns.SetField(null, members.JniPeerType.Class, encodedMember, value);
        }
    }
}

namespace Android.Runtime
{
    public class XAPeerMembers : JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType) { }
    }
}
