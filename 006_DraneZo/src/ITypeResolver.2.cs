/*
 * Resolves a Type from a type name string.
 */
using System;

interface ITypeResolver
{

    Type ResolveType(string typeName);
}
