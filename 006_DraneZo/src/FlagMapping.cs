/*
 * At type initialization, builds a map from each PclParameter member's AttributeNames index to its
 * numeric value. Lookup reads this map and returns None for an index that has no entry.
 */
using System;
using System.Collections.Generic;

internal sealed class FlagMapping
{
    internal static IDictionary<int, int> OrdinalMap;

    static FlagMapping()
    {
        OrdinalMap = new Dictionary<int, int>();
        foreach (int value in Enum.GetValues(typeof(PclParameter)))
        {
            // Add throws if two members share an index, and that would fail type initialization.
            OrdinalMap.Add(AttributeNames.GetIndex((PclParameter)value), value);
        }
    }

    public static PclParameter Lookup(int index)
    {
        if (!OrdinalMap.ContainsKey(index))
        {
            return PclParameter.None;
        }
        return (PclParameter)OrdinalMap[index];
    }

    public static IDictionary<int, int> GetMap()
    {
        return OrdinalMap;
    }
}
