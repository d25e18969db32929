// Stand-in for Mono.Android's Java.Lang.Throwable and its exceptions: like Mono.Android, a System.Exception that is also a Java peer.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public partial class Throwable : System.Exception, IJavaObject
    {
        IntPtr handle;
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public Throwable(string message, System.Exception cause) : base(message, cause) { }

        public IntPtr Handle => handle != IntPtr.Zero ? handle : (handle = JNIEnv.RegisterPeer(this));
        public void Dispose() { }
    }

    public partial class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
        public Exception(string message, System.Exception cause) : base(message, cause) { }
    }
}
