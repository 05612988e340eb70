/// <summary>
/// Maps glyphs to uint codes and back, finds glyphs by key and code, and takes a start and an end
/// code through SetRange.
/// </summary>
internal interface IGlyphTable
{
    uint GetCode(Glyph glyph);

    void SetRange(uint start, uint end);

    Glyph GetGlyph(uint code);

    Glyph GetGlyphByName(uint id);

    Glyph FindGlyph(GlyphKey key, uint code);
}
