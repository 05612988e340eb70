/*
 * Tries to resolve an stf name to a Type, passing the type by reference.
 */
using System;

internal interface ITypeResolver3
{
    bool TryResolve(stf name, ref Type type);
}
