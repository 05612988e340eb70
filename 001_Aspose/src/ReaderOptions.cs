/*
 * A plain bag of reader settings. GetMapped translates an index through map and returns -1 when
 * map is null or the index lies outside it.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class ReaderOptions
{
    internal string title;
    internal string description;
    internal List<string> items;
    internal Hashtable lookup;
    internal int[] map;
    internal bool enabled;

    internal int GetMapped(int i)
    {
        if (this.map == null || i < 0 || i >= this.map.Length)
        {
            return -1;
        }
        return this.map[i];
    }
}
