// Stand-in for Mono.Android's Java.Lang.Object: the managed peer of a Java object. Its Handle is its
// entry in the stand-in's JNI handle table (Android.Runtime.JNIEnv), made on first use. A peer built through
// (IntPtr.Zero, ownership), as generated bindings do, keeps Handle zero until SetHandle gives it its Java object.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public partial class Object : IJavaObject, IDisposable
    {
        IntPtr handle;
        readonly bool awaitsJavaObject;

        public Object()
        {
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            awaitsJavaObject = handle == IntPtr.Zero;
            SetHandle(handle, transfer);
        }

        public IntPtr Handle => handle != IntPtr.Zero || awaitsJavaObject ? handle : PeerHandle;

        // The handle JNI marshalling uses (JValue, ToLocalJniHandle): made on first use in every case.
        internal IntPtr PeerHandle => handle != IntPtr.Zero ? handle : (handle = JNIEnv.RegisterPeer(this));

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            handle = value;
            if (value != IntPtr.Zero)
                JNIEnv.Bind(value, this);
        }

        public Class Class => new Class(GetType());

        protected virtual IntPtr ThresholdClass => IntPtr.Zero;

        protected virtual Type ThresholdType => GetType();

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return JNIEnv.GetObject<T>(handle, transfer);
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return JNIEnv.GetObject<T>(handle, transfer);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public static implicit operator Object(int value) => new Integer(value);
        public static implicit operator Object(float value) => new Float(value);
        public static implicit operator Object(string value) => new String(value);
    }
}
