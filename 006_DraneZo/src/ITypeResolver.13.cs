/*
 * Tries to resolve a Type for an argument node, with the type passed by ref so it can be read and
 * replaced.
 */
using System;

internal interface ITypeResolver
{
	bool TryResolveType(ArgumentNode node, ref Type type);
}
