/*
 * Resolves a Type, given an accompanying object, to another Type.
 */
using System;

interface ITypeResolver2
{
	Type ResolveType(Type p0, object p1);
}
