/*
 * Fills each {name} placeholder in a URL template with the URL-encoded value stored under the same
 * key in parameters; a placeholder whose name is not a key throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;

namespace Cytalio.Helpers
{
    static class UrlFormatter
    {
        public static string FormatGet(string url, Dictionary<string, string> parameters)
        {
            Regex r = new Regex(@"\{(\w*?)\}");

            var newString = r.Replace(url, match =>
            {
                var str = match.Groups[1].Value;
                return WebUtility.UrlEncode(parameters[str]);
            });

            return newString;
        }
    }
}
