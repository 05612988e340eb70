/*
 * Substitutes types through a fixed map; at construction each value is checked to be assignable to
 * its key.
 */
using System;
using System.Collections.Generic;

internal sealed class TypeMappingResolver : ITypeResolver2
{
    private readonly IDictionary<Type, Type> mapping;

    public TypeMappingResolver(IDictionary<Type, Type> mapping)
    {
        if (mapping == null)
            throw new ArgumentNullException(ResourceStrings.GetString(645135836));
        foreach (var kv in mapping)
        {
            // A pair such as (IList, List<int>) passes; (IList, string) throws
            // InvalidOperationException.
            if (!kv.Key.IsAssignableFrom(kv.Value))
                throw new InvalidOperationException(
                    String.Format(ResourceStrings.GetString(645135831),
                    kv.Value, kv.Key));
        }
        this.mapping = mapping;
    }

    public bool TryResolve(TypeContext context, ref Type type)
    {
        Type target;
        // Only a type that is itself a key matches; otherwise type is left unchanged and false is
        // returned.
        if (this.mapping.TryGetValue(type, out target))
        {
            type = target;
            return true;
        }
        return false;
    }
}
