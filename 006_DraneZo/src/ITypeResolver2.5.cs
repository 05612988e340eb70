/*
 * Resolves a type name string to a System.Type.
 */
using System;
using System.Runtime.CompilerServices;


#pragma warning disable 1591

internal interface ITypeResolver2
{
	Type ResolveType(string typeName);
}

#pragma warning restore 1591
