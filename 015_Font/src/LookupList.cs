/*
 * Read-only view of a lookup entry that holds a GlyphIdMapping, a GlyphIndexTable2 and a list of
 * CoverageTable record lists, reached by index or copied out with ToArray.
 */
using System.Collections.Generic;

internal sealed class LookupList : Entry
{
    private GlyphIdMapping primary;

    private GlyphIndexTable2 secondary;

    private List<RecordList<CoverageTable>> entries;

    public GlyphIdMapping GetPrimary()
    {
        return this.primary;
    }

    public GlyphIndexTable2 GetSecondary()
    {
        return this.secondary;
    }

    public int GetEntryCount()
    {
        return this.entries.Count;
    }

    public RecordList<CoverageTable> this[int index]
    {
        get
        {
            return this.entries[index];
        }
    }

    /// <summary>
    /// Returns a new array, so callers cannot change the stored list through it.
    /// </summary>
    public RecordList<CoverageTable>[] GetEntries()
    {
        return this.entries.ToArray();
    }

    internal override string GetLabel()
    {
        string label = StringDecoder.GetString(1905189820);
        return label;
    }
}
