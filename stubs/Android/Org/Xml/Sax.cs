// Stand-in for Mono.Android's Org.Xml.Sax: the types generated bindings name (IAttributes, Helpers.DefaultHandler).
using System;
using Android.Runtime;

namespace Org.Xml.Sax
{
    public interface IAttributes : IJavaObject
    {
    }
}

namespace Org.Xml.Sax.Helpers
{
    public partial class DefaultHandler : Java.Lang.Object
    {
        protected DefaultHandler(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
}
