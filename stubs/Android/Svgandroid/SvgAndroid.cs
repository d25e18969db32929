// Stands in for the Java library com.sollaza.svgandroid (the Java side behind the 003_Com binding), written from the
// binding's signatures and the app's calls: SVGParser.getSVGFromAsset / getSVGFromResource read and parse the file
// as SVG (an <svg> root; size from width/height, else viewBox) and SVG.createPictureDrawable gives a PictureDrawable
// of that size. Drawing is a renderer and is not rebuilt: the Picture records nothing.
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime.JavaSide;

namespace Android.Runtime
{
    static partial class JNIEnv
    {
        static partial void RegisterJavaClasses()
        {
            const string parser = "com/sollaza/svgandroid/SVGParser", svg = "com/sollaza/svgandroid/SVG";
            RegisterJavaMethod(parser, "getSVGFromAsset", (_, a) => SvgJava.Parse(((AssetManager)a.Object(0)).Open(a.String(1)), a.String(1)),
                "(Landroid/content/res/AssetManager;Ljava/lang/String;)Lcom/sollaza/svgandroid/SVG;");
            RegisterJavaMethod(parser, "getSVGFromResource", (_, a) => SvgJava.Parse(((Resources)a.Object(0)).OpenRawResource(a.Int(1)), "resource 0x" + a.Int(1).ToString("x")),
                "(Landroid/content/res/Resources;I)Lcom/sollaza/svgandroid/SVG;");
            RegisterJavaMethod(svg, "getPicture", (self, _) => ((SvgJava)self).Picture);
            RegisterJavaMethod(svg, "createPictureDrawable", (self, _) => new PictureDrawable(((SvgJava)self).Picture));
        }
    }
}

namespace Android.Runtime.JavaSide
{
    /// <summary>The Java-side com.sollaza.svgandroid.SVG: the parsed drawing, as a Picture of the document's size.</summary>
    sealed class SvgJava
    {
        public readonly Picture Picture;
        SvgJava(Picture picture) { Picture = picture; }

        public static SvgJava Parse(Stream input, string source)
        {
            if (input == null) throw new Java.Lang.Exception("java.io.FileNotFoundException: " + source);
            int width, height;
            try
            {
                using (input)
                using (var reader = XmlReader.Create(input, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
                {
                    reader.MoveToContent();
                    if (reader.LocalName != "svg" || reader.NamespaceURI != "" && reader.NamespaceURI != "http://www.w3.org/2000/svg")
                        throw new FormatException("the root element is <" + reader.Name + ">, not <svg>");
                    var viewBox = (reader.GetAttribute("viewBox") ?? "").Split(new[] { ' ', ',', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    width = Size(reader.GetAttribute("width"), viewBox, 2);
                    height = Size(reader.GetAttribute("height"), viewBox, 3);
                    while (reader.Read()) { }   // the whole document must be well-formed
                }
            }
            catch (System.Exception e) when (e is XmlException || e is FormatException)
            {
                throw new Java.Lang.Exception("com.sollaza.svgandroid.SVGParseException: " + source + ": " + e.Message, e);
            }
            var picture = new Picture();
            picture.BeginRecording(width, height);
            picture.EndRecording();
            return new SvgJava(picture);
        }

        // A length in px (unit optional), else the viewBox's; rounded up as the library does.
        static int Size(string length, string[] viewBox, int index)
        {
            var text = length?.Trim();
            if (text != null && text.EndsWith("px")) text = text.Substring(0, text.Length - 2);
            if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value)
                || viewBox.Length == 4 && float.TryParse(viewBox[index], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                return (int)Math.Ceiling(value);
            throw new FormatException("no usable width/height or viewBox");
        }
    }
}
