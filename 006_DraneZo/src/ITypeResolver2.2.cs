/*
 * Resolves a type name string to a System.Type.
 */
using System;

internal interface ITypeResolver2
{
    Type ResolveType(string typeName);
}
