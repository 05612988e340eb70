/*
 * Resolves a System.Type from a string name.
 */
using System;

internal interface ITypeResolver
{
	Type ResolveType(string name);
}
