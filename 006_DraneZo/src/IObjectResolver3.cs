/*
 * Try-pattern lookup of an object of a Type from an IAsyncSource, given a factory callback.
 */
using System;

internal interface IObjectResolver3
{
    bool TryResolve(IAsyncSource source, Type type, Func<IAsyncSource, Type, object> factory, out object result);
}
