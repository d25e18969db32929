// Stand-in for Mono.Android's Java.Util.Regex: Pattern and Matcher over .NET's Regex; Matches()
// asks for the whole input, as Java's does.
namespace Java.Util.Regex
{
    public partial class Pattern : Java.Lang.Object
    {
        readonly System.Text.RegularExpressions.Regex regex;

        Pattern(string pattern) { regex = new System.Text.RegularExpressions.Regex("^(?:" + pattern + ")$"); }

        public static Pattern Compile(string pattern) => new Pattern(pattern);

        public Matcher Matcher(string input) => new Matcher(regex, input);
    }

    public partial class Matcher : Java.Lang.Object
    {
        readonly System.Text.RegularExpressions.Regex regex;
        readonly string input;

        internal Matcher(System.Text.RegularExpressions.Regex regex, string input) { this.regex = regex; this.input = input; }

        public bool Matches() => input != null && regex.IsMatch(input);
    }
}
