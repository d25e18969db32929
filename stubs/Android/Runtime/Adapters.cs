// Stand-in for Mono.Android's Android.Runtime marshalling helpers: CharSequence, InputStreamAdapter,
// InputStreamInvoker, JavaList<T>. Each gives or takes a JNI handle of the stand-in's JNIEnv.
using System;
using System.Collections.Generic;
using System.IO;
using Java.Lang;

namespace Android.Runtime
{
    public static class CharSequence
    {
        public static IntPtr ToLocalJniHandle(string value) => JNIEnv.NewString(value);
        public static IntPtr ToLocalJniHandle(ICharSequence value) => JNIEnv.NewString(value?.ToString());
    }

    public static class InputStreamAdapter
    {
        public static IntPtr ToLocalJniHandle(Stream value) => JNIEnv.NewLocal(value);
    }

    public static class InputStreamInvoker
    {
        public static Stream FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => (Stream)JNIEnv.GetJavaObject(handle);
    }

    public partial class JavaList<T> : Java.Lang.Object
    {
        public static IntPtr ToLocalJniHandle(IList<T> items) => JNIEnv.NewLocal(items == null ? null : new List<T>(items));
    }
}
