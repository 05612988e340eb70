/*
 * Creates instances by type, first through a map from source to target types and otherwise from
 * the source type itself. Register adds a mapping and throws ArgumentException for a source type
 * already present, while SetMapping adds or replaces without a check. CreateInstance falls back to
 * the source type only when it has a public parameterless constructor, and throws
 * ArgumentException when it has none.
 */
using System;
using System.Collections.Generic;

internal sealed class TypeRegistry : TypeActivatorBase
{
    private readonly System.Collections.Generic.Dictionary<System.Type, System.Type> mappings;

    public TypeRegistry()
    {
        mappings = new System.Collections.Generic.Dictionary<System.Type, System.Type>();
    }

    public int MappingCount()
    {
        return mappings.Count;
    }

    public void Register(System.Type sourceType, System.Type targetType)
    {
        if (mappings.ContainsKey(sourceType))
        {
            throw new System.ArgumentException(StringTable.GetTagName(-510354408) + sourceType.Name, StringTable.GetTagName(-510360584));
        }

        mappings.Add(sourceType, targetType);
    }

    public void SetMapping(System.Type sourceType, System.Type targetType)
    {
        // The indexer adds a new key or overwrites an existing one, so this never throws for
        // duplicates.
        mappings[sourceType] = targetType;
    }

    public bool IsRegistered(System.Type sourceType)
    {
        return mappings.ContainsKey(sourceType);
    }

    public object CreateInstance(System.Type sourceType)
    {
        System.Type targetType;
        if (mappings.TryGetValue(sourceType, out targetType))
        {
            // The mapped target type also needs a public parameterless constructor, or
            // Activator.CreateInstance throws MissingMethodException.
            return System.Activator.CreateInstance(targetType);
        }

        // An unmapped type is created only when one of its public constructors has no
        // parameters. GetConstructors returns constructors in no guaranteed order.
        System.Reflection.ConstructorInfo[] constructors = sourceType.GetConstructors();
        foreach (System.Reflection.ConstructorInfo constructor in constructors)
        {
            if (constructor.GetParameters().Length == 0)
            {
                return System.Activator.CreateInstance(sourceType);
            }
        }

        throw new System.ArgumentException(string.Concat(StringTable.GetTagName(-510360635), sourceType.Name), StringTable.GetTagName(-510360670));
    }
}
