// Stand-in for Mono.Android's Java.Lang boxes and basics: Integer, Float, String, Class, Enum, ICharSequence, IRunnable.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public interface ICharSequence : IJavaObject
    {
    }

    public interface IRunnable : IJavaObject
    {
        void Run();
    }

    public sealed partial class Integer : Object
    {
        readonly int value;
        public Integer(int value) { this.value = value; }
        public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        public override bool Equals(object obj) => obj is Integer i && i.value == value;
        public override int GetHashCode() => value;
    }

    public sealed partial class Float : Object
    {
        readonly float value;
        public Float(float value) { this.value = value; }
        public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        /// <summary>
        /// Counts 0 and -0 as equal, which Java's Float.equals does not, though both treat NaN as
        /// equal to NaN.
        /// </summary>
        public override bool Equals(object obj) => obj is Float f && f.value.Equals(value);
        public override int GetHashCode() => value.GetHashCode();
    }

    public sealed partial class String : Object, ICharSequence
    {
        readonly string value;
        public String(string value) { this.value = value ?? ""; }
        public override string ToString() => value;
        public override bool Equals(object obj) => obj is String s && s.value == value;
        public override int GetHashCode() => value.GetHashCode();
    }

    public sealed partial class Class : Object
    {
        readonly Type type;
        public Class(Type type) { this.type = type; }
        /// <summary>
        /// Gives the .NET full type name, where Android gives the Java class name.
        /// </summary>
        public string Name => type.FullName;
        public override string ToString() => "class " + Name;
        public override bool Equals(object obj) => obj is Class c && c.type == type;
        public override int GetHashCode() => type.GetHashCode();
    }

    public abstract partial class Enum : Object
    {
        protected Enum() { }
        protected Enum(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
