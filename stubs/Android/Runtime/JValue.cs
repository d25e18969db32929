// Stand-in for Mono.Android's Android.Runtime.JValue: one JNI argument (an int, float, bool or handle).
using System;
using System.Runtime.InteropServices;

namespace Android.Runtime
{
    [StructLayout(LayoutKind.Explicit)]
    public struct JValue
    {
        [FieldOffset(0)] internal bool z;
        [FieldOffset(0)] internal int i;
        [FieldOffset(0)] internal float f;
        [FieldOffset(0)] internal IntPtr l;

        /// <summary>
        /// No long, double, short, char or sbyte constructors, unlike Mono.Android.
        /// </summary>
        public JValue(bool value) : this() { z = value; }
        public JValue(int value) : this() { i = value; }
        public JValue(float value) : this() { f = value; }
        public JValue(IntPtr value) : this() { l = value; }
        public JValue(IJavaObject value) : this() { l = JNIEnv.ToLocalJniHandle(value); }
    }
}
