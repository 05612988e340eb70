/*
 * Lookup entry that exposes a GlyphIdMapping, three GlyphIndexTable2 references and an ordered
 * list of GlyphEntryList items through read-only accessors.
 */
using System.Collections.Generic;

internal class LookupGroup : Entry
{
    protected GlyphIdMapping Primary;

    protected GlyphIndexTable2 First;

    protected GlyphIndexTable2 Second;

    protected GlyphIndexTable2 Third;

    /// <summary>
    /// Starts empty and nothing in this class adds to it; GetItems returns a ToArray snapshot, so
    /// changing the returned array leaves the list alone.
    /// </summary>
    protected List<GlyphEntryList> items = new List<GlyphEntryList>();

    internal LookupGroup(long offset, int type) : base(offset, type)
    {
    }

    public GlyphIdMapping GetPrimary()
    {
        return this.Primary;
    }

    public GlyphIndexTable2 GetFirst()
    {
        return this.First;
    }

    public GlyphIndexTable2 GetSecond()
    {
        return this.Second;
    }

    public GlyphIndexTable2 GetThird()
    {
        return this.Third;
    }

    public int GetItemCount()
    {
        return this.items.Count;
    }

    public GlyphEntryList this[int index]
    {
        get
        {
            return this.items[index];
        }
    }

    public GlyphEntryList[] GetItems()
    {
        return this.items.ToArray();
    }

    /// <summary>
    /// The label comes from a StringDecoder entry.
    /// </summary>
    internal override string GetLabel()
    {
        string label = StringDecoder.GetString(1905190524);
        return label;
    }
}
