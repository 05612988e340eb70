/*
 * Resolves a type name string to a System.Type.
 */
using System;

internal interface ITypeResolver
{
    Type ResolveType(string name);
}
