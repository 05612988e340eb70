/*
 * Picks a Type from a given Type and an object argument.
 */
using System;

interface ITypeResolver
{
    
    Type ResolveType(Type p0, object p1);
}
