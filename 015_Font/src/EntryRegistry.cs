/*
 * An Entry that holds three lists of GlyphIdMapping (pending, active, retired) and a list of
 * GlyphPair entries, with its label read from StringDecoder.
 */
using System.Collections.Generic;

internal class EntryRegistry : Entry
{
    protected readonly List<GlyphIdMapping> pendingItems = new List<GlyphIdMapping>();

    protected readonly List<GlyphIdMapping> activeItems = new List<GlyphIdMapping>();

    protected readonly List<GlyphIdMapping> retiredItems = new List<GlyphIdMapping>();

    protected readonly List<GlyphPair> entries = new List<GlyphPair>();

    internal EntryRegistry(long a, int b)
        : base(a, b)
    {
    }

    /// <summary>
    /// Returns the live list rather than a copy, so changes made by callers show up for every
    /// holder.
    /// </summary>
    public List<GlyphIdMapping> GetPendingItems()
    {
        return this.pendingItems;
    }

    public List<GlyphIdMapping> GetActiveItems()
    {
        return this.activeItems;
    }

    public List<GlyphIdMapping> GetRetiredItems()
    {
        return this.retiredItems;
    }

    public int EntryCount()
    {
        return this.entries.Count;
    }

    public GlyphPair GetEntry(int a)
    {
        // Throws ArgumentOutOfRangeException for an index outside 0 to EntryCount() minus 1.
        return this.entries[a];
    }

    public GlyphPair[] GetEntries()
    {
        // ToArray gives a snapshot, so entries added later do not appear in it.
        return this.entries.ToArray();
    }

    internal override string GetLabel()
    {
        return StringDecoder.GetString(1905190565);
    }
}
