/*
 * Keeps an owner and a list of GlyphIdList3 items on top of a table base built from a record
 * offset and size. GetItems returns a new array copy on each call.
 */
using System.Collections.Generic;

internal sealed class OutlineSegment : GlyphTableBase
{
    private GlyphIdMapping owner;

    private List<GlyphIdList3> items = new List<GlyphIdList3>();

    internal OutlineSegment(long recordOffset, long recordSize)
        : base(recordOffset, recordSize)
    {
    }

    public GlyphIdMapping GetOwner()
    {
        return owner;
    }

    public GlyphIdList3[] GetItems()
    {
        return items.ToArray();
    }
}
