/*
 * Indexes methods by the type of their first parameter and answers, for a given type, which
 * methods apply to it or to any of its supertypes. Lookups merge several keyed lists and memoize
 * the merged result in a dictionary that is copied on write. Readers never lock. A new dictionary
 * is swapped in with CompareExchange, and if another thread swapped first, that result is dropped
 * and recomputed on a later call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

internal sealed class ReflectionMethodCache
{
    /// <summary>
    /// Keys are canonical first-parameter types from GetCanonicalType, so open generic definitions
    /// can appear as keys.
    /// </summary>
    private readonly Dictionary<Type, MethodInfo[]> _exactOrSuper;

    internal static readonly ReflectionMethodCache Empty = new(new());

    private Dictionary<Type, MethodInfo[]> _cache = new();

    private ReflectionMethodCache(Dictionary<Type, MethodInfo[]> exactOrSuper)
    {
        _exactOrSuper = exactOrSuper;
    }

    internal static ReflectionMethodCache FromTypes(List<Type> types)
    {
        if (types.Count == 0)
            return Empty;

        // Methods from all given types are grouped by the canonical type of their first parameter,
        // so two methods taking the same type share one array.
        var src = types
            .SelectMany(type => xey.gbkx(type))
            .GroupBy(key => GetCanonicalType(key.GetParameters()[0].ParameterType))
            .ToDictionary(key => key.Key, key => key.ToArray());

        return new(src);
    }

    public bool HasMethods() => _exactOrSuper.Count > 0;

    public bool TryGetMethods(Type type, out MethodInfo[] value)
    {
        var snapshot = _cache;
        // Empty results are cached too, so a repeat lookup for an unmatched type returns false
        // without walking the hierarchy.
        if (snapshot.TryGetValue(type, out value))
            return value.Length != 0;

        var acc = new List<MethodInfo>();
        if (_exactOrSuper.TryGetValue(type, out var methods))
            acc.AddRange(methods);

        // For List<int>, this also picks up methods keyed under List<> by GetCanonicalType.
        if (type.IsConstructedGenericType && _exactOrSuper.TryGetValue(type.GetGenericTypeDefinition(), out var openMethods))
            acc.AddRange(openMethods);

        foreach (var iface in GetAllInterfaceTypes(type))
        {
            if (_exactOrSuper.TryGetValue(iface, out var more))
                acc.AddRange(more);
        }

        value = acc.ToArray();
        // The copy replaces _cache only if it still equals snapshot. Otherwise the value is just
        // returned uncached.
        Interlocked.CompareExchange(ref _cache, new Dictionary<Type, MethodInfo[]>(snapshot) { [type] = value }, snapshot);
        return value.Length != 0;
    }

    private static IEnumerable<Type> GetAllInterfaceTypes(Type? t)
    {
        if (t == null)
            yield break;

        foreach (var iface in t.GetInterfaces())
        {
            yield return iface;

            if (iface.IsConstructedGenericType)
                yield return iface.GetGenericTypeDefinition();
        }

        // Base types follow the interfaces, so for class B : A the order is B's interfaces, then
        // A, then object.
        for (var baseType = t.BaseType; baseType != null; baseType = baseType.BaseType)
        {
            yield return baseType;

            if (baseType.IsConstructedGenericType)
                yield return baseType.GetGenericTypeDefinition();
        }
    }

    internal static Type GetCanonicalType(Type type)
        => type.IsConstructedGenericType && type.GenericTypeArguments.Any(arg => arg.IsGenericParameter) ? type.GetGenericTypeDefinition() : type;
}
