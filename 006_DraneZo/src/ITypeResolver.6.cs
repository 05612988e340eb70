/*
 * Maps a type name to a Type.
 */
using System;

internal interface ITypeResolver
{
    Type ResolveType(string name);
}
