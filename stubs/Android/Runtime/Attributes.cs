// Stand-in for Mono.Android's Android.Runtime attributes (RegisterAttribute, GeneratedEnumAttribute) and
// JNINativeWrapper, which only matter to a real Java VM.
using System;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface | AttributeTargets.Method
        | AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) : this(name) { Signature = signature; Connector = connector; }
        public string Name { get; }
        public string Signature { get; set; }
        public string Connector { get; set; }
        public bool DoNotGenerateAcw { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    public static class JNINativeWrapper
    {
        /// <summary>
        /// Returns the same delegate, whereas Mono.Android wraps it so managed exceptions are
        /// caught at the Java boundary.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }
}
