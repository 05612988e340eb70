/*
 * An Entry that holds a glyph id mapping and a glyph index behind getters, and reports a fixed
 * decoded label.
 */
using Aspose.Font.Glyphs;

internal sealed class LookupEntry : Entry
{
    private GlyphIdMapping lookupTable;
    private ushort glyphIndex;

    public GlyphIdMapping GetLookupTable()
    {
        return lookupTable;
    }

    public ushort GetGlyphIndex()
    {
        return glyphIndex;
    }

    internal override string GetLabel()
    {
        return StringDecoder.GetString(1905189892);
    }
}
