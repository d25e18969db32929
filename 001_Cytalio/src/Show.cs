/*
 * Diagnostic hooks: the sender overload of Error uses the sender's runtime type name as the tag,
 * and Dictionary requires a Dictionary<string, object>, otherwise the cast throws.
 */
using System.Collections.Generic;

namespace Cytalio
{
    public static class Show  
    {
        public static void Dictionary(object dictionary)
        {
            Dictionary<string, object> d = (Dictionary<string, object>)dictionary;

            foreach (KeyValuePair<string, object> entry in d)
            {
            }
        }

        public static void Error(string tag, object message)
        {
        }

        public static void Error(object sender, object message)
        {
            Error(sender.GetType().Name, message);
        }
    }
}
