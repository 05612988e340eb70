/*
 * Try-pattern lookup that may build a value with a factory receiving the same key and Type.
 */
using System;

interface IObjectLookup2
{
    bool TryGetOrAdd(aahu key, Type type, Func<aahu, Type, object> factory, out object value);
}
