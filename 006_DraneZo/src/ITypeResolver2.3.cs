/*
 * Maps a type, with a context object, to another type.
 */
using System;

internal interface ITypeResolver2
{
	Type ResolveType(Type type, object context);
}
