/*
 * Resolves an object instance for a requested Type.
 */
using System;

internal interface IObjectResolver
{
    object ResolveObject(Type type);
}
