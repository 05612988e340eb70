/*
 * Lazily yields the types a given type builds on: first every interface it implements, then each
 * base class up to the root. Each generic one is followed by its open generic definition, and a
 * null type yields nothing.
 */
using System;
using System.Collections.Generic;

internal sealed class TypeHierarchy
{
	private static IEnumerable<Type> EnumerateTypes(Type type)
	{
		if (type == null)
		{
			yield break;
		}
		foreach (Type interfaceType in type.GetInterfaces())
		{
			yield return interfaceType;
			if (interfaceType.IsGenericType)
			{
				yield return interfaceType.GetGenericTypeDefinition();
			}
		}
		for (Type baseType = type.BaseType; baseType != null; baseType = baseType.BaseType)
		{
			yield return baseType;
			if (baseType.IsGenericType)
			{
				yield return baseType.GetGenericTypeDefinition();
			}
		}
	}
}
