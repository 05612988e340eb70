/*
 * Maps string names to FontMapping values. It adds helpers that copy the keys or the values into
 * new arrays in the dictionary's enumeration order, and a deep copy that clones every value under
 * the same key.
 */
using System;
using System.Collections.Generic;

[Serializable]
internal sealed class NamedItemMap : Dictionary<string, FontMapping>
{
    public string[] GetKeys()
    {
        string[] keys = new string[Count];
        Keys.CopyTo(keys, 0);
        return keys;
    }

    public FontMapping[] GetValues()
    {
        FontMapping[] values = new FontMapping[Count];
        Values.CopyTo(values, 0);
        return values;
    }

    public NamedItemMap CloneWithCopies()
    {
        NamedItemMap copy = new NamedItemMap();
        foreach (KeyValuePair<string, FontMapping> entry in this)
        {
            copy.Add(entry.Key, entry.Value.Clone());
        }
        return copy;
    }
}
