/*
 * Pairs a KeyData array with a string-to-int dictionary, both kept as public fields.
 */
using System.Collections.Generic;

internal sealed class EntryTable5
{
    public KeyData[] Entries;

    public System.Collections.Generic.Dictionary<string, int> IndexMap;
}
