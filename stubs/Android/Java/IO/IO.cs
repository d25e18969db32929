// Stand-in for Mono.Android's Java.IO: File (a path), InputStream and ByteArrayInputStream (types only).
using System;
using Android.Runtime;

namespace Java.IO
{
    public partial class File : Java.Lang.Object
    {
        readonly string path;
        public File(string path) { this.path = path ?? throw new Java.Lang.Exception("java.lang.NullPointerException"); }
        /// <summary>
        /// GetFullPath also removes . and .. parts, which Java's getAbsolutePath keeps.
        /// </summary>
        public string AbsolutePath => System.IO.Path.GetFullPath(path);
        public override string ToString() => path;
    }

    public abstract partial class InputStream : Java.Lang.Object
    {
        protected InputStream() { }
        protected InputStream(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public partial class ByteArrayInputStream : InputStream
    {
        protected ByteArrayInputStream(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
}
