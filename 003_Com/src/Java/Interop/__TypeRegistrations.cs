/*
 * Registers Java packages with the type manager (here an empty set) and maps a Java type name to a
 * managed Type, returning null when no mapping exists.
 */
using System;
using Android.Runtime;

namespace Java.Interop {
	class __TypeRegistrations {

		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (new string[] { }, new Converter <string, Type> [] {  });
		}

		static Type Lookup (string[] mappings, string javaType)
		{
			var typename = TypeManager.LookupTypeMapping (mappings, javaType);
			if (typename == null)
				return null;

			return Type.GetType (typename);
		}
	}
}
