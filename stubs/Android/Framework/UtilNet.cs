// Stand-in for Mono.Android's Android.Util (Log, TypedValue, DisplayMetrics, IAttributeSet, Base64, Patterns) and Android.Net (Uri, ConnectivityManager).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.App;
using Android.Runtime;

namespace Android.Util
{
    public partial class AndroidRuntimeException : Java.Lang.Exception
    {
        public AndroidRuntimeException(string message) : base(message) { }
        public AndroidRuntimeException(string message, Exception cause) : base(message, cause) { }
    }

    // Log lines are kept in AndroidHost.Logcat, not printed.
    public static partial class Log
    {
        /// <summary>
        /// Returns 0 where android.util.Log returns the number of bytes written, and the line goes
        /// to AndroidHost.Logcat instead of the system log.
        /// </summary>
        static int Write(string level, string tag, string msg) { lock (AndroidHost.Logcat) AndroidHost.Logcat.Add(level + "/" + tag + ": " + msg); return 0; }
        public static int Debug(string tag, string msg) => Write("D", tag, msg);
    }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5 }

    public static partial class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            switch (unit)
            {
                case ComplexUnitType.Dip: return value * metrics.Density;
                case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
                // Pt, In and Mm come back unconverted here, unlike Android, which scales them by
                // the screen's xdpi.
                default: return value;
            }
        }
    }

    // The stand-in screen: 1080x1920 at density 3 (480 dpi).
    public partial class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = 3f;
        public float ScaledDensity { get; set; } = 3f;
        public int DensityDpi { get; set; } = 480;
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 1920;
    }

    public interface IAttributeSet : IJavaObject
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string namespaceUri, string name);
    }

    // The attributes of one layout XML element, as the LayoutInflater hands them to a view's (Context, IAttributeSet) constructor.
    // Get(localName) reads an attribute in any namespace (android: first); Element is the XML element itself.
    public sealed partial class XmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        public const string AndroidNs = "http://schemas.android.com/apk/res/android";
        readonly List<XAttribute> attrs;
        public XElement Element { get; }
        public XmlAttributeSet(XElement element) { Element = element; attrs = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList(); }
        public int AttributeCount => attrs.Count;
        public string GetAttributeName(int index) => attrs[index].Name.LocalName;
        public string GetAttributeValue(int index) => attrs[index].Value;
        public string GetAttributeValue(string namespaceUri, string name) =>
            attrs.FirstOrDefault(a => a.Name.LocalName == name && (namespaceUri == null || a.Name.NamespaceName == namespaceUri))?.Value;
        public string Get(string name) => GetAttributeValue(AndroidNs, name) ?? GetAttributeValue(null, name);
    }

    [Flags] public enum Base64Flags { Default = 0, NoPadding = 1, NoWrap = 2, Crlf = 4, UrlSafe = 8 }

    public static partial class Base64
    {
        public static string EncodeToString(byte[] input, Base64Flags flags)
        {
            // Default wraps lines at 76 characters, as android.util.Base64 does; NoWrap does not.
            var s = Convert.ToBase64String(input);
            // Only NoWrap is honored here; NoPadding, UrlSafe and Crlf are ignored, unlike
            // android.util.Base64.
            if (flags.HasFlag(Base64Flags.NoWrap)) return s;
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i += 76) sb.Append(s, i, Math.Min(76, s.Length - i)).Append('\n');
            return sb.ToString();
        }
    }

    public static partial class Patterns
    {
        public static readonly Java.Util.Regex.Pattern EmailAddress = Java.Util.Regex.Pattern.Compile(
            "[a-zA-Z0-9\\+\\.\\_\\%\\-\\+]{1,256}\\@[a-zA-Z0-9][a-zA-Z0-9\\-]{0,64}(\\.[a-zA-Z0-9][a-zA-Z0-9\\-]{0,25})+");
        public static readonly Java.Util.Regex.Pattern Phone = Java.Util.Regex.Pattern.Compile("(\\+[0-9]+[\\- \\.]*)?(\\([0-9]+\\)[\\- \\.]*)?([0-9][0-9\\- \\.]+[0-9])");
    }
}

namespace Android.Net
{
    // A parsed URI string (scheme://host/path?query#fragment); ToString gives the original text.
    public partial class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        static readonly Regex Shape = new Regex(@"^(?:([a-zA-Z][a-zA-Z0-9+.\-]*):)?(?://([^/?#]*))?([^?#]*)(?:\?([^#]*))?(?:#(.*))?$");
        readonly string text;
        Uri(string text)
        {
            this.text = text;
            var m = Shape.Match(text);
            Scheme = m.Groups[1].Success ? m.Groups[1].Value : null;
            Host = m.Groups[2].Success ? m.Groups[2].Value.Split('@').Last().Split(':')[0] : null;
            // Path is the raw text, with percent escapes left as they are, where Android's getPath
            // decodes them.
            Path = m.Groups[3].Value;
        }
        /// <summary>
        /// A null string parses to an empty Uri here, where Android's Uri.parse throws.
        /// </summary>
        public static Uri Parse(string uriString) => new Uri(uriString ?? "");
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);
        public string Scheme { get; }
        public string Host { get; }
        public string Path { get; }
        public override string ToString() => text;
        public override bool Equals(object obj) => obj is Uri u && u.text == text;
        public override int GetHashCode() => text.GetHashCode();
    }

    // Online or not is AndroidHost.Online (a test may switch it off).
    public partial class ConnectivityManager : Java.Lang.Object
    {
        public NetworkInfo ActiveNetworkInfo => AndroidHost.Online ? new NetworkInfo() : null;
    }

    public partial class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected => AndroidHost.Online;
        public bool IsConnectedOrConnecting => AndroidHost.Online;
    }
}

namespace Android.Media
{
    // Android.Media is only imported (Firebase/FCM.cs); this marker type lets the namespace exist.
    public static partial class RingtoneManager { }
}
