/*
 * Holds a public list of MetadataRecord entries and removes one entry at a time. The entry is
 * chosen by name or, when the name is null, is the first entry whose Tags contain the
 * StringTable.xjd(-301424853) value.
 */
using System;
using System.Collections.Generic;

internal sealed class MarkedItemList
{
    public List<MetadataRecord> Items = new List<MetadataRecord>();

    public MarkedItemList()
    {
    }

    internal MetadataRecord FindFirstMarked()
    {
        foreach (MetadataRecord item in Items)
        {
            if (item.Tags.Contains(StringTable.xjd(-301424853)))
            {
                return item;
            }
        }

        return null;
    }

    internal void RemoveByName(string name)
    {
        MetadataRecord item = null;
        if (name != null)
        {
            // The loop does not stop at a match, so with duplicate names the last matching record
            // is the one removed; when nothing matches, nothing is removed.
            foreach (MetadataRecord candidate in Items)
            {
                if (candidate.Name == name)
                {
                    item = candidate;
                }
            }
        }
        else
        {
            item = FindFirstMarked();
        }

        if (item != null)
        {
            Items.Remove(item);
        }
    }
}
