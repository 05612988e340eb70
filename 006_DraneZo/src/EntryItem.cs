/*
 * EntryItem exposes its root node and a mutable list of ushort rows; EntryHeader is a plain record
 * of raw length, offset and flags.
 */
using System.Collections.Generic;

internal sealed class EntryItem : IndexedItem2
{
    private IndexNodeBase rootNode;
    private List<List<ushort>> indexRows = new List<List<ushort>>();

    internal EntryItem(long a, int b)
        : base(a, b)
    {
    }

    public IndexNodeBase GetRootNode()
    {
        return rootNode;
    }

    public List<List<ushort>> GetIndexRows()
    {
        return indexRows;
    }

    internal override string GetDisplayName()
    {
        return StringTable5.Lookup(-844789374);
    }
}

internal sealed class EntryHeader
{
    public uint rawLength;
    public uint rawOffset;
    public uint rawFlags;
    public HeaderInfo3 headerInfo;
    /// <summary>
    /// linkIndex starts at -1 rather than 0.
    /// </summary>
    public int linkIndex = -1;
}
