/*
 * An Entry that holds rows of ushort values plus a root GlyphIdMapping, with a label read from
 * StringDecoder.
 */
using System.Collections.Generic;

internal sealed class GlyphTable : Entry
{
    private readonly List<List<ushort>> rows = new List<List<ushort>>();

    private GlyphIdMapping root;

    internal GlyphTable(long a, int b)
        : base(a, b)
    {
    }

    public GlyphIdMapping GetRoot()
    {
        return this.root;
    }

    public List<List<ushort>> GetRows()
    {
        // Returns the live nested list, so callers add rows in place.
        return this.rows;
    }

    internal override string GetLabel()
    {
        return StringDecoder.GetString(1905189610);
    }
}
