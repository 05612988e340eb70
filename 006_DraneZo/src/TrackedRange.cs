/*
 * Records a start and end span with a range index and a list of glyph range tables, which
 * GetEntries returns as a copied array.
 */
using System.Collections.Generic;

#nullable enable
internal sealed class TrackedRange : BinaryRecordBase
{
    private int rangeIndex;
    private List<GlyphRangeTable> entries = new System.Collections.Generic.List<GlyphRangeTable>();
    internal TrackedRange(long start, long end) : base(start, end)
    {
    }
    public int GetRangeIndex()
    {
        return this.rangeIndex;
    }
    public GlyphRangeTable[] GetEntries()
    {
        return this.entries.ToArray();
    }
}
