/*
 * Registers an empty package list with TypeManager; Lookup maps a Java type name to a managed
 * Type, or returns null when no mapping exists.
 */
using System;

namespace Java.Interop {

	internal class __TypeRegistrations {
		
		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (
					new string[]{},
					new Converter<string, Type> [] {
					}
			);
		}

		private static Type Lookup (string[] mappings, string javaType)
		{
			string t = TypeManager.LookupTypeMapping (mappings, javaType);
			if (t == null)
				return null;
			return Type.GetType (t);
		}
	}
}
