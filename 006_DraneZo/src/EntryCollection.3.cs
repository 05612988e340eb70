/*
 * Wraps a header and a list of entries, and gives read access to both.
 */
using System.Collections.Generic;

internal sealed class EntryCollection : RecordBase
{
    private Header header;
    private List<Entry> entries;

    public Header GetHeader()
    {
        return header;
    }

    public int EntryCount()
    {
        return entries.Count;
    }

    public Entry[] ToEntryArray()
    {
        // ToArray builds a new array, so changing it leaves the internal list unchanged.
        return entries.ToArray();
    }

    internal override string Name
    {
        get { return ResourceStrings.gsqx(644035137); }
    }
}
