/*
 * Tries to turn a tbd node into a given type, with a fallback delegate and a bool result.
 */
using System;

internal interface IValueResolver
{
    bool Deserialize(tbd node, Type type, Func<tbd, Type, object> fallback, out object result);
}
