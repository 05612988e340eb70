/*
 * Resolves a System.Type from its name.
 */
using System;

internal interface ITypeResolver2
{
    System.Type ResolveType(string name);
}
