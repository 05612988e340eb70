/*
 * Resolves every type to itself and ignores the context argument.
 */
using System;

internal sealed class TypeResolver2 : ITypeResolver
{
    public Type ResolveType(Type type, object context)
    {
        return type;
    }
}
