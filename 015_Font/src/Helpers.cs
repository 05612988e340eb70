/*
 * Two data holders. The first keeps an outline alongside a deep-copied working copy. The second is
 * a record entry that exposes range bounds, nodes, counts and snapshot collections through
 * getters.
 */
using System.Collections.Generic;

internal sealed class OutlineSnapshot
{
    private OutlineData workingCopy;
    private OutlineData original;

    /// <summary>
    /// Clone copies every point array, so edits to the working copy leave the original outline
    /// untouched.
    /// </summary>
    public OutlineSnapshot(OutlineData original)
    {
        this.original = original;
        this.workingCopy = (OutlineData)this.original.Clone();
    }

    public OutlineData GetWorkingCopy()
    {
        return workingCopy;
    }

    public OutlineData GetOriginal()
    {
        return original;
    }
}

internal sealed class RangeIndexRecord : Entry
{
    private GlyphIdMapping parentTable;
    private ushort minIndex;
    private ushort maxIndex;
    private GlyphIndexTable2 startNode;
    private GlyphIndexTable2 endNode;
    private int levelCount;
    private int entryCount;
    private List<SnapshotCollection> entries = new List<SnapshotCollection>();

    internal RangeIndexRecord(long offset, int length) : base(offset, length)
    {
    }

    public GlyphIdMapping GetParentTable()
    {
        return parentTable;
    }

    public ushort GetMinIndex()
    {
        return minIndex;
    }

    public ushort GetMaxIndex()
    {
        return maxIndex;
    }

    public GlyphIndexTable2 GetStartNode()
    {
        return startNode;
    }

    public GlyphIndexTable2 GetEndNode()
    {
        return endNode;
    }

    public int GetLevelCount()
    {
        return levelCount;
    }

    public int GetEntryCount()
    {
        return entryCount;
    }

    /// <summary>
    /// ToArray returns a new array on each call, so callers cannot add or remove entries in the
    /// record's own list.
    /// </summary>
    public SnapshotCollection[] GetEntries()
    {
        return entries.ToArray();
    }

    internal override string GetLabel()
    {
        return StringDecoder.GetString(1905190667);
    }
}
