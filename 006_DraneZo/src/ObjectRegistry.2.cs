/*
 * Stores records and entities by name in one dictionary, so a later item with the same name
 * replaces the earlier one.
 */
using System.Collections.Generic;

internal sealed class ObjectRegistry
{
    private Dictionary<string, object> entries = new Dictionary<string, object>();

    internal ObjectRegistry(ElementModel model)
    {
    }

    internal void Register(NamedRecord2 record)
    {
        if (!string.IsNullOrEmpty(record.GetName()))
        {
            entries[record.GetName()] = record;
        }
        else
        {
            // An unnamed item gets a key made of a prefix plus the current entry count. For
            // example, with two entries already stored, the next one gets suffix 2.
            entries[StringTable5.Lookup(-843616566) + entries.Count] = record;
        }
    }

    internal void Register(NamedEntity entity)
    {
        if (!string.IsNullOrEmpty(entity.GetName()))
        {
            entries[entity.GetName()] = entity;
        }
        else
        {
            entries[StringTable5.Lookup(-843616566) + entries.Count] = entity;
        }
    }
}
