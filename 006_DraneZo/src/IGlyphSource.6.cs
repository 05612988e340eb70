/// <summary>
/// Supplies glyphs from a root, as a full array or by name, and reports each glyph's origin.
/// </summary>
internal interface IGlyphSource
{
    GlyphRoot GetRoot();
    Glyph[] GetAll();
    Glyph[] GetByName(string name);
    GlyphOrigin GetSource(Glyph glyph);
}
