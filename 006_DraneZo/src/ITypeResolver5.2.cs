/*
 * Resolves a Type from a type name string.
 */
using System;

internal interface ITypeResolver5
{
    Type ResolveType(string typeName);
}
