// Stand-in for Mono.Android's Java.Interop.TypeManager: the Java-to-managed type map of generated bindings. The stand-in
// finds peer types from the requested managed type instead, so nothing is registered.
using System;

namespace Java.Interop
{
    public static class TypeManager
    {
        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups) { }
        public static string LookupTypeMapping(string[] mappings, string javaType) => null;
    }
}
