/*
 * Tries to resolve a Type from a pbs source through a ref argument.
 */
using System;

internal interface ITypeResolver2 {
    bool TryResolve(pbs source, ref Type type);
}
