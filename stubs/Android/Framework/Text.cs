// Stand-in for Mono.Android's Android.Text (spans, Html.FromHtml as plain text with its links' URL spans, TextChangedEventArgs) with .Style, .Method and .Util.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Android.Graphics;
using Android.Runtime;
using Android.Widget;

namespace Android.Text
{
    public enum SpanTypes { InclusiveExclusive = 0x11, InclusiveInclusive = 0x12, ExclusiveExclusive = 0x21, ExclusiveInclusive = 0x22 }
    public enum FromHtmlOptions { ModeLegacy = 0, ModeCompact = 63 }

    public interface ISpanned : Java.Lang.ICharSequence { }
    public interface ISpannable : ISpanned
    {
        void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags);
    }

    // Text with spans kept as a list (nothing is styled).
    public partial class SpannableString : Java.Lang.Object, ISpannable
    {
        readonly string text;
        public SpannableString(string text) { this.text = text ?? ""; }
        public IList<Java.Lang.Object> Spans { get; } = new List<Java.Lang.Object>();
        /// <summary>
        /// Start, end and flags are dropped, so bounds are not checked as on Android, and no span
        /// records its range.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) => Spans.Add(what);
        public override string ToString() => text;
    }

    public partial class SpannableFactory : Java.Lang.Object
    {
        public static SpannableFactory Instance { get; } = new SpannableFactory();
        public ISpannable NewSpannable(string source) => new SpannableString(source);
        public ISpannable NewSpannable(Java.Lang.ICharSequence source) => new SpannableString(source?.ToString());
    }

    // HTML to its text: <br> and block ends become new lines, tags dropped, entities decoded; each <a href> becomes a URLSpan.
    public static partial class Html
    {
        public static ISpanned FromHtml(string source) => FromHtml(source, FromHtmlOptions.ModeLegacy);
        public static ISpanned FromHtml(string source, FromHtmlOptions flags)
        {
            var s = Regex.Replace(source ?? "", @"\s+", " ");
            s = Regex.Replace(s, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"</(p|div|h[1-6]|li)>", "\n\n", RegexOptions.IgnoreCase);
            var result = new SpannableString(WebUtility.HtmlDecode(Regex.Replace(s, @"<[^>]*>", "")).Trim('\n'));
            foreach (Match a in Regex.Matches(s, @"<a\s[^>]*href\s*=\s*[""']([^""']*)[""']", RegexOptions.IgnoreCase))
                result.SetSpan(new Style.URLSpan(WebUtility.HtmlDecode(a.Groups[1].Value)), 0, result.ToString().Length, SpanTypes.ExclusiveExclusive);
            return result;
        }
    }

    public partial class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int beforeCount, int afterCount) { Text = text; Start = start; BeforeCount = beforeCount; AfterCount = afterCount; }
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }
}

namespace Android.Text.Style
{
    // A link: a tap on it sends ACTION_VIEW with its URL from the view's context.
    public partial class URLSpan : Java.Lang.Object
    {
        public URLSpan(string url) { URL = url; }
        public string URL { get; }
        public virtual void OnClick(Android.Views.View widget) => widget.Context.StartActivity(new Android.Content.Intent(Android.Content.Intent.ActionView, Android.Net.Uri.Parse(URL)));
    }

    public partial class StyleSpan : Java.Lang.Object
    {
        public StyleSpan(TypefaceStyle style) { Style = style; }
        public TypefaceStyle Style { get; }
    }

    public partial class ForegroundColorSpan : Java.Lang.Object
    {
        public ForegroundColorSpan(Color color) { ForegroundColor = color; }
        public int ForegroundColor { get; }
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod : IJavaObject { }
    public interface IKeyListener : IJavaObject { }

    // Set on a TextView, makes it take taps; a tap opens the first URLSpan of its text.
    public partial class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static IMovementMethod Instance { get; } = new LinkMovementMethod();
    }
}

namespace Android.Text.Util
{
    [Flags] public enum MatchOptions { WebUrls = 1, EmailAddresses = 2, PhoneNumbers = 4, MapAddresses = 8, All = 15 }

    public static partial class Linkify
    {
        /// <summary>
        /// Only tests the text for a URL-like or "@" pattern, ignores mask and adds no spans.
        /// Android adds URLSpans and returns whether any were added.
        /// </summary>
        public static bool AddLinks(TextView text, MatchOptions mask) => Regex.IsMatch(text.Text, @"https?://|www\.|@");
    }
}
