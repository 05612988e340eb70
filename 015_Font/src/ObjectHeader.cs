/*
 * An entry that exposes an owning glyph-id mapping, a 16-bit flag word and a hint header through
 * getters. Its label is a fixed string from StringDecoder.
 */
using System.Runtime.CompilerServices;

internal sealed class ObjectHeader : Entry
{
    private GlyphIdMapping owner;

    private ushort flags;

    private HintHeader table;

    public GlyphIdMapping GetOwner()
    {
        return owner;
    }

    public HintHeader GetTable()
    {
        return table;
    }

    public ushort GetFlags()
    {
        return flags;
    }

    [SpecialName]
    internal override string GetLabel()
    {
        return StringDecoder.GetString(1905190712);
    }
}
