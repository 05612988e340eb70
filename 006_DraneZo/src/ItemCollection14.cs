/*
 * Keeps a header table, three key-index maps for footer and side margins, and an ordered list of
 * entries. Read-only getters, a count, an indexer and an array snapshot expose them.
 */
using System.Collections.Generic;

internal class ItemCollection14 : NamedEntry2
{
    protected GlyphRangeTable header;

    protected KeyIndexMap footer;

    protected KeyIndexMap leftMargin;

    protected KeyIndexMap rightMargin;

    protected List<ObjectList2> items = new List<ObjectList2>();

    internal ItemCollection14(long position, int id) : base(position, id)
    {
    }

    public GlyphRangeTable GetHeader()
    {
        return header;
    }

    public KeyIndexMap GetFooter()
    {
        return footer;
    }

    public KeyIndexMap GetLeftMargin()
    {
        return leftMargin;
    }

    public KeyIndexMap GetRightMargin()
    {
        return rightMargin;
    }

    public int GetCount()
    {
        return items.Count;
    }

    /// <summary>
    /// Reads items directly, so an index outside 0 to GetCount() - 1 throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public ObjectList2 this[int index]
    {
        get
        {
            return items[index];
        }
    }

    public ObjectList2[] ToArray()
    {
        return items.ToArray();
    }

    internal override string GetName()
    {
        return StringDecoder2.GetString(1580478653);
    }
}
