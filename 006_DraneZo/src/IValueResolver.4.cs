/*
 * Tries to resolve a value for a type, given a context and a fallback function.
 */
using System;

internal interface IValueResolver
{
    bool TryResolve(IResolveContext context, Type type, Func<IResolveContext, Type, object> fallback, out object value);
}
