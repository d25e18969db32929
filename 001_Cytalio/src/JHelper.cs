/*
 * Checks and converts JSON text with Newtonsoft JToken parsing. BuildJToken is the base: it
 * returns null instead of throwing on invalid text, and the Is* predicates test that result and
 * its token type. GetObject and GetArray use those predicates to coerce either shape into the one
 * asked for.
 */
using Newtonsoft.Json.Linq;

namespace Cytalio
{
    public static class JHelper
    {
        public static bool IsJson(string json)
        {
            if (BuildJToken(json) == null)
            {
                return false;   
            }
            return true;
        }

        public static bool IsJsonArray(string json)
        {
            var j = BuildJToken(json);
            if ((j != null) && (j.Type == JTokenType.Array))
            {
                return true;
            }
            return false;
        }

        public static bool IsJsonObject(string json)
        {
            var j = BuildJToken(json);
            if ((j != null) && (j.Type == JTokenType.Object))
            {
                return true;
            }
            return false;
        }

        public static JToken BuildJToken(string json)
        {
            try
            {
                return JToken.Parse(json);
            }
            catch (System.Exception e)
            {
                Show.Error("JHelper", e);
                return null;
            }
        }
        
        /// <summary>
        /// An array yields its first element if that is an object, so [{...},{...}] gives the first
        /// object, while an empty array or one starting with a number gives null; text that is
        /// neither shape also gives null.
        /// </summary>
        public static JObject GetObject(string json)
        {
            try
            {
                if (IsJsonObject(json))
                {
                    return JObject.Parse(json);
                }
                if (IsJsonArray(json))
                {
                    return JArray.Parse(json).First as JObject;
                }
            }
            catch (System.Exception e)
            {
                Show.Error("JHelper", e);
                return null;
            }
            return null;
        }

        /// <summary>
        /// A lone object is wrapped into a one-element array, so callers handle both shapes the
        /// same way.
        /// </summary>
        public static JArray GetArray(string json)
        {
            try
            {
                if (IsJsonArray(json))
                {
                    return JArray.Parse(json);
                }
                if (IsJsonObject(json))
                {
                    JArray ja = new JArray();
                    ja.Add(JObject.Parse(json));
                    return ja;
                }
            }
            catch (System.Exception e)
            {
                Show.Error("JHelper", e);
                return null;
            }
            return null;
        }
    }
}
