/*
 * Keeps FileEntryHeader entries in the ArrayList behind CollectionBase. Entries are added only
 * through the internal Add, and the indexer casts each stored entry back to FileEntryHeader.
 */
using System.Collections;

internal sealed class ItemCollection5 : CollectionBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FileEntryHeader this[int index] => (FileEntryHeader)base.InnerList[index];

    internal ItemCollection5()
    {
    }

    internal void Add(FileEntryHeader item)
    {
        base.InnerList.Add(item);
    }
}
