/*
 * Two-level map from an outer int key to stops keyed by their own Index. Adding keeps the first
 * stop seen for each index, and looking up an absent outer key returns null rather than throwing.
 */
using System.Collections.Generic;

internal sealed class EntryTable : Dictionary<int, Dictionary<int, ColorStop2>>
{
    public void Add(int key, ColorStop2 stop)
    {
        if (!ContainsKey(key))
        {
            base[key] = new Dictionary<int, ColorStop2>();
        }
        Dictionary<int, ColorStop2> stops = base[key];
        if (!stops.ContainsKey(stop.Index))
        {
            stops.Add(stop.Index, stop);
        }
    }

    public new Dictionary<int, ColorStop2> this[int key]
    {
        get
        {
            if (!ContainsKey(key))
            {
                return null;
            }
            return base[key];
        }
    }
}
