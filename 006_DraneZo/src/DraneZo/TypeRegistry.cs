/*
 * Keeps one process-wide map from full type name to Type, guarded by a lock. Register ignores null
 * and keeps the first type seen for each name. FindMethod returns a registered type's public
 * method at an index, or null past the end.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace DraneZo;

internal sealed class TypeRegistry
{
	private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

	public static void Register(Type type)
	{
		if (type != null)
		{
			Dictionary<string, Type> syncRoot = types;
			bool lockTaken = default(bool);
			try
			{
				Monitor.Enter(syncRoot, ref lockTaken);
				if (!types.ContainsKey(type.FullName))
				{
					types.Add(type.FullName, type);
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(syncRoot);
				}
			}
		}
	}

	public static MethodInfo FindMethod(string typeName, int index)
	{
		Type type;
		Dictionary<string, Type> syncRoot = types;
		bool lockTaken = default(bool);
		try
		{
			Monitor.Enter(syncRoot, ref lockTaken);
			// An unregistered name throws KeyNotFoundException here rather than returning null.
			type = types[typeName];
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(syncRoot);
			}
		}
		MethodInfo[] methods = type.GetMethods();
		if (index >= methods.Length)
		{
			return null;
		}
		return methods[index];
	}
}
