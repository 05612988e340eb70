/*
 * Maps a type name string to a System.Type.
 */
using System;

interface ITypeResolver
{
    System.Type ResolveType(string typeName);
}
