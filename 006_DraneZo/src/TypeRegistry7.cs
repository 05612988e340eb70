/*
 * Keeps one type-keyed table for each T0; Register throws on a repeated TKey, and Get throws on an
 * unregistered one.
 */
using System;
using System.Collections.Generic;

internal static class TypeRegistry7<T0>
{
    private static readonly Dictionary<Type, T0> registry = new Dictionary<Type, T0>();

    public static T0 Get<TKey>()
    {
        return registry[typeof(TKey)];
    }

    public static void Register<TKey>(T0 value)
    {
        registry.Add(typeof(TKey), value);
    }
}
