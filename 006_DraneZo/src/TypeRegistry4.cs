/*
 * Keeps a process-wide, lock-guarded map from full type names to types, and looks up a public
 * method of a registered type by its index in GetMethods.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

internal sealed class TypeRegistry4
{
	private static Dictionary<string, Type> types = new Dictionary<string, Type>();

	public static void Register(Type type)
	{
		if (!(type == null))
		{
			lock (types)
			{
				// The first registration for a name wins, and later ones are ignored.
				if (!types.ContainsKey(type.FullName))
				{
					types.Add(type.FullName, type);
				}
			}
		}
	}

	public static MethodInfo GetMethod(string str, int methodindex)
	{
		Type type;
		lock (types)
		{
			// An unregistered name makes the indexer throw KeyNotFoundException, and an index past
			// the method array returns null.
			type = types[str];
		}
		MethodInfo[] methods = type.GetMethods();
		if (methodindex < methods.Length)
		{
			return methods[methodindex];
		}
		return null;
	}
}
