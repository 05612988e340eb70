/*
 * Tries resolving a pxt key to a Type, returning a bool and possibly updating the ref argument.
 */
using System;

internal interface ITypeResolver2
{
    bool TryResolveType(pxt key, ref System.Type type);
}
