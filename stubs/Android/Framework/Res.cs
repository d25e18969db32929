// Stand-in for Mono.Android's Android.Content.Res (Resources, AssetManager, Configuration, ColorStateList, TypedArray) and Android.Content.PM (PackageManager, PackageInfo).
// Ids and names come from the app's generated Resource class (and Android.Resource); values are read at run time from AndroidHost.ResourceDir.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content.Res
{
    public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2, Square = 3 }

    public partial class Configuration : Java.Lang.Object
    {
        public Orientation Orientation { get; set; } = Orientation.Portrait;
    }

    public partial class ColorStateList : Java.Lang.Object
    {
        readonly int[] colors;
        /// <summary>
        /// The state sets are ignored, and DefaultColor is the first color. Android takes the color
        /// of the last empty state set when one exists, and falls back to the first color only when
        /// none does.
        /// </summary>
        public ColorStateList(int[][] states, int[] colors) { this.colors = colors; }
        public int DefaultColor => colors.Length > 0 ? colors[0] : 0;
    }

    // Theme attributes the stand-in knows (by attr name); others give the default.
    public partial class TypedArray : Java.Lang.Object
    {
        static readonly Dictionary<string, float> ThemeDimensionsDp = new Dictionary<string, float> { ["actionBarSize"] = 56 };
        readonly int[] attrs;
        internal TypedArray(int[] attrs) { this.attrs = attrs; }
        public int GetDimensionPixelSize(int index, int defValue) =>
            ThemeDimensionsDp.TryGetValue(ResourceTable.NameOf(attrs[index]) ?? "", out var dp) ? (int)(dp * Resources.Instance.DisplayMetrics.Density + 0.5f) : defValue;
        /// <summary>
        /// Does nothing here, so a second Recycle, or a read after it, does not throw as it does on
        /// Android.
        /// </summary>
        public void Recycle() { }
    }

    // Files under AndroidHost.AssetsDir.
    public partial class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Instance = new AssetManager();
        internal static string PathOf(string fileName) => System.IO.Path.Combine(AndroidHost.AssetsDir, fileName);
        public Stream Open(string fileName)
        {
            var path = PathOf(fileName);
            if (!File.Exists(path)) throw new FileNotFoundException("Asset not found: " + fileName, path);
            return File.OpenRead(path);
        }
    }

    public partial class Resources : Java.Lang.Object
    {
        public partial class NotFoundException : AndroidRuntimeException
        {
            public NotFoundException(string message) : base(message) { }
        }

        internal static readonly Resources Instance = new Resources();
        public static Resources System => Instance;
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();
        public Configuration Configuration { get; } = new Configuration();

        public string GetString(int id) => ResourceTable.StringValue(ResourceTable.Value(id, "string"));
        public Color GetColor(int id) => new Color(ResourceTable.ColorValue(ResourceTable.Value(id, "color")));
        public int GetInteger(int id) => int.Parse(ResourceTable.Value(id, "integer"), CultureInfo.InvariantCulture);
        public float GetDimension(int id) => ResourceTable.DimensionPx(ResourceTable.Value(id, "dimen"));
        /// <summary>
        /// Math.Round rounds halves to even and lets small values become 0. Android rounds halves
        /// away from zero and turns a nonzero value that would round to 0 into 1 or -1.
        /// </summary>
        public int GetDimensionPixelSize(int id) => (int)Math.Round(GetDimension(id));
        /// <summary>
        /// Only a defPackage of "android" changes the lookup. A qualified name such as
        /// "package:type/name", which Android accepts, finds nothing here and gives 0.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage) => ResourceTable.IdOf(defType, name, defPackage == "android");

        public Drawable GetDrawable(int id)
        {
            var kind = ResourceTable.KindOf(id) ?? throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
            if (kind == "color") return new ColorDrawable(GetColor(id));
            // No image is loaded: a non-color drawable is an empty Drawable that only carries its
            // resource name, whereas Android inflates the file.
            return new Drawable { Name = ResourceTable.NameOf(id) };
        }

        public XmlReader GetXml(int id) => XmlReader.Create(OpenFile(id, ".xml"));
        public Stream OpenRawResource(int id) => OpenFile(id, null);

        Stream OpenFile(int id, string ext)
        {
            var path = ResourceTable.FindFile(ResourceTable.KindOf(id), ResourceTable.NameOf(id), ext);
            if (path == null) throw new NotFoundException("File for resource ID #0x" + id.ToString("x"));
            return File.OpenRead(path);
        }
    }

    static class ResourceTable
    {
        sealed class Entry { public string Kind, Name; public bool Framework; }
        static readonly object gate = new object();
        static Dictionary<int, Entry> byId;
        static Dictionary<string, int> byKey;
        static Dictionary<string, string> values;
        static int nextDynamic = 0x7e000001;

        static string Norm(string name) => name.Replace('.', '_');
        static string Key(string kind, string name, bool framework) => (framework ? "android:" : "") + kind + "/" + Norm(name);

        static string KindOfClass(string nested)
        {
            switch (nested)
            {
                case "Animation": return "anim";
                case "Attribute": return "attr";
                case "Boolean": return "bool";
                case "Dimension": return "dimen";
                case "Styleable": return null;
                default: return nested.ToLowerInvariant();
            }
        }

        static void AddClass(Type resourceClass, bool framework)
        {
            foreach (var nested in resourceClass.GetNestedTypes())
            {
                var kind = KindOfClass(nested.Name);
                if (kind == null) continue;
                foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    var e = new Entry { Kind = kind, Name = framework ? f.Name.ToLowerInvariant() : f.Name, Framework = framework };
                    var id = (int)f.GetValue(null);
                    byId[id] = e;
                    byKey[Key(kind, e.Name, framework)] = id;
                }
            }
        }

        // Called by AndroidHost.Start with the app's assembly: finds <namespace of the Application subclass>.Resource
        // (else any class named Resource with a nested Id class) and reads Resources/values/*.xml.
        internal static void Load(Assembly app)
        {
            lock (gate)
            {
                byId = new Dictionary<int, Entry>();
                byKey = new Dictionary<string, int>();
                AddClass(typeof(Android.Resource), true);
                if (app != null)
                {
                    var types = AndroidHost.TypesOf(app);
                    var appClass = types.FirstOrDefault(t => t.IsSubclassOf(typeof(Application)) && t.GetCustomAttribute<ApplicationAttribute>() != null);
                    var res = (appClass == null ? null : app.GetType(appClass.Namespace + ".Resource"))
                              ?? types.FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Id") != null);
                    if (res != null) AddClass(res, false);
                }
                values = null;
            }
        }

        static void Ensure() { if (byId == null) Load(null); }

        static void EnsureValues()
        {
            if (values != null) return;
            var v = new Dictionary<string, string>();
            var dir = System.IO.Path.Combine(AndroidHost.ResourceDir, "values");
            if (Directory.Exists(dir))
                foreach (var file in Directory.GetFiles(dir, "*.xml").OrderBy(f => f))
                    foreach (var e in XDocument.Load(file).Root.Elements())
                    {
                        var name = (string)e.Attribute("name");
                        if (name == null) continue;
                        var kind = e.Name.LocalName;
                        if (kind == "item") kind = (string)e.Attribute("type") ?? "item";
                        if (kind == "string") v[Key(kind, name, false)] = string.Concat(e.Nodes().Select(n => n is XText t ? t.Value : ((XElement)n).Value));
                        else v[Key(kind, name, false)] = e.Value.Trim();
                    }
            values = v;
        }

        internal static string KindOf(int id) { Ensure(); lock (gate) return byId.TryGetValue(id, out var e) ? e.Kind : null; }
        internal static string NameOf(int id) { Ensure(); lock (gate) return byId.TryGetValue(id, out var e) ? e.Name : null; }
        internal static string IdName(int id) { Ensure(); lock (gate) return byId.TryGetValue(id, out var e) ? (e.Framework ? "android:" : "") + e.Name : null; }

        internal static int IdOf(string kind, string name, bool framework)
        {
            Ensure();
            lock (gate) return byKey.TryGetValue(Key(kind, name, framework), out var id) ? id : 0;
        }

        // "@+id/x", "@id/x", "@android:id/x", "@string/x"... → id; a new "@+id/x" that the generated class lacks gets an id of its own.
        internal static int IdOfReference(string reference)
        {
            var m = Regex.Match(reference ?? "", @"^@\+?(android:)?([a-zA-Z]+)/(.+)$");
            if (!m.Success) return 0;
            bool fw = m.Groups[1].Success;
            string kind = m.Groups[2].Value, name = m.Groups[3].Value;
            var id = IdOf(kind, name, fw);
            if (id == 0 && kind == "id" && !fw)
                lock (gate)
                {
                    id = nextDynamic++;
                    byId[id] = new Entry { Kind = "id", Name = name };
                    byKey[Key("id", name, false)] = id;
                }
            return id;
        }

        // The raw value of a resource id of the expected kind, references followed.
        internal static string Value(int id, string kind)
        {
            Ensure();
            Entry e;
            lock (gate) byId.TryGetValue(id, out e);
            if (e == null) throw new Resources.NotFoundException("Resource ID #0x" + id.ToString("x"));
            var raw = Resolve("@" + (e.Framework ? "android:" : "") + e.Kind + "/" + e.Name);
            if (raw == null && kind == "color") raw = ColorFileValue(e.Name);
            return raw ?? throw new Resources.NotFoundException($"{kind} resource '{e.Name}' (#0x{id:x}) has no value in {AndroidHost.ResourceDir}");
        }

        // Follows @kind/name references to a literal; a literal comes back as it is; null if missing (framework values are not known).
        internal static string Resolve(string value)
        {
            for (int hop = 0; hop < 10 && value != null; hop++)
            {
                var m = Regex.Match(value, @"^@(android:)?([a-zA-Z]+)/(.+)$");
                // A theme attribute reference starting with "?" gives null here, where Android
                // resolves it through the current theme.
                if (!m.Success) return value.StartsWith("?") ? null : value;
                var key = m.Groups[2].Value + "/" + Norm(m.Groups[3].Value);
                if (m.Groups[1].Success) return null;
                EnsureValues();
                values.TryGetValue(key, out value);
            }
            return value;
        }

        static string ColorFileValue(string name)
        {
            var path = FindFile("color", name, ".xml");
            return path == null ? null : Resolve(XDocument.Load(path).Descendants().Select(x => x.Attribute(XName.Get("color", XmlAttributeSet.AndroidNs))?.Value).LastOrDefault(x => x != null));
        }

        // Android string resource text: quotes removed, whitespace collapsed outside quotes, \n \t \' \" \\ \@ \uXXXX unescaped.
        internal static string StringValue(string raw)
        {
            if (raw == null) return null;
            var sb = new StringBuilder();
            bool quoted = false, space = false;
            for (int i = 0; i < raw.Length; i++)
            {
                char c = raw[i];
                if (c == '"') { quoted = !quoted; continue; }
                if (c == '\\' && i + 1 < raw.Length)
                {
                    char n = raw[++i];
                    if (n == 'u' && i + 4 < raw.Length) { sb.Append((char)Convert.ToInt32(raw.Substring(i + 1, 4), 16)); i += 4; }
                    else sb.Append(n == 'n' ? '\n' : n == 't' ? '\t' : n);
                    space = false;
                    continue;
                }
                if (!quoted && char.IsWhiteSpace(c)) { if (!space && sb.Length > 0) sb.Append(' '); space = true; continue; }
                space = false;
                sb.Append(c);
            }
            return quoted ? sb.ToString() : sb.ToString().TrimEnd(' ');
        }

        internal static int ColorValue(string raw)
        {
            var hex = raw.Trim().TrimStart('#');
            if (hex.Length == 3 || hex.Length == 4) hex = string.Concat(hex.Select(ch => new string(ch, 2)));
            if (hex.Length == 6) hex = "ff" + hex;
            return unchecked((int)uint.Parse(hex, NumberStyles.HexNumber));
        }

        internal static float DimensionPx(string raw)
        {
            var m = Regex.Match(raw ?? "", @"^\s*(-?[0-9.]+)\s*([a-z]*)\s*$");
            if (!m.Success) return 0;
            var v = float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
            var dm = Resources.Instance.DisplayMetrics;
            switch (m.Groups[2].Value)
            {
                case "dp": case "dip": return v * dm.Density;
                case "sp": return v * dm.ScaledDensity;
                // Units other than dp, dip and sp, including pt, in and mm, are taken as pixels
                // here; Android converts those through the display's dpi.
                default: return v;
            }
        }

        // Resources/<kind>[-qualifiers]/<name>.<ext>; the plain folder first, name case-sensitively first.
        internal static string FindFile(string kind, string name, string ext)
        {
            if (kind == null || name == null || !Directory.Exists(AndroidHost.ResourceDir)) return null;
            var folder = kind == "attr" ? null : kind;
            var dirs = Directory.GetDirectories(AndroidHost.ResourceDir)
                .Where(d => { var n = System.IO.Path.GetFileName(d); return n == folder || n.StartsWith(folder + "-"); })
                .OrderBy(d => System.IO.Path.GetFileName(d).Length).ToList();
            foreach (var cmp in new[] { StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase })
                foreach (var d in dirs)
                    foreach (var f in Directory.GetFiles(d))
                        if (string.Equals(System.IO.Path.GetFileNameWithoutExtension(f), name, cmp) && (ext == null || f.EndsWith(ext, StringComparison.OrdinalIgnoreCase)))
                            return f;
            return null;
        }

        static readonly Dictionary<string, XElement> layouts = new Dictionary<string, XElement>();
        internal static XElement Layout(int id)
        {
            var name = NameOf(id);
            if (KindOf(id) != "layout") throw new Resources.NotFoundException("Resource ID #0x" + id.ToString("x") + " is not a layout");
            lock (layouts)
            {
                if (layouts.TryGetValue(name, out var x)) return x;
                var path = FindFile("layout", name, ".xml") ?? throw new Resources.NotFoundException($"layout/{name}.xml not found in {AndroidHost.ResourceDir}");
                return layouts[name] = XDocument.Load(path).Root;
            }
        }

        internal static void ForgetValues() { lock (gate) values = null; lock (layouts) layouts.Clear(); }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, User = 2, Behind = 3, Sensor = 4, Nosensor = 5 }
    [Flags] public enum ConfigChanges { Keyboard = 0x10, KeyboardHidden = 0x20, Navigation = 0x40, Orientation = 0x80, ScreenLayout = 0x100, UiMode = 0x200, ScreenSize = 0x400, SmallestScreenSize = 0x800, Locale = 0x4 }
    [Flags] public enum PackageInfoFlags { Activities = 1, MetaData = 128 }

    public partial class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
        public int VersionCode { get; set; }
    }

    // The app's package: name and version from AndroidHost.ManifestPath when it exists ("ru.alnovio.cytalio", "1.0", 1 otherwise).
    public partial class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();
        PackageInfo info;
        PackageInfo Info
        {
            get
            {
                if (info != null) return info;
                var i = new PackageInfo { PackageName = "ru.alnovio.cytalio", VersionName = "1.0", VersionCode = 1 };
                if (File.Exists(AndroidHost.ManifestPath))
                {
                    var m = XDocument.Load(AndroidHost.ManifestPath).Root;
                    i.PackageName = (string)m.Attribute("package") ?? i.PackageName;
                    i.VersionName = (string)m.Attribute(XName.Get("versionName", XmlAttributeSet.AndroidNs)) ?? i.VersionName;
                    if (int.TryParse((string)m.Attribute(XName.Get("versionCode", XmlAttributeSet.AndroidNs)), out var code)) i.VersionCode = code;
                }
                return info = i;
            }
        }
        internal string PackageName => Info.PackageName;
        /// <summary>
        /// Neither the flags nor the package name are checked: any name gets this app's version.
        /// Android throws NameNotFoundException for a package that is not installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) =>
            new PackageInfo { PackageName = packageName, VersionName = Info.VersionName, VersionCode = Info.VersionCode };
    }
}
