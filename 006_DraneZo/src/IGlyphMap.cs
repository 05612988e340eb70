/// <summary>
/// Reads a character code for a jk argument and assigns glyph indices, with an optional name, to
/// character codes.
/// </summary>
internal interface IGlyphMap
{
    CharCode GetCharCode(jk direction);
    void SetGlyph(CharCode code, uint glyphIndex);
    void SetGlyph(CharCode code, uint glyphIndex, string name);
}
