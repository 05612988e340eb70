/// <summary>
/// Draws a glyph from element properties and either a uint code or a CharacterCode, optionally with
/// glyph info and a metric; Render takes the full set of arguments.
/// </summary>
internal interface IShapeDrawer
{
    void Draw(IElementProperties properties, uint code);
    void Draw(IElementProperties properties, uint code, GlyphInfo glyph);
    void Draw(IElementProperties properties, CharacterCode code);
    void Draw(IElementProperties properties, CharacterCode code, GlyphInfo glyph);
    void Draw(IElementProperties properties, CharacterCode code, GlyphMetric metric, GlyphInfo glyph);
    void Render(IElementProperties properties, CharacterCode code, GlyphMetric metric, GlyphInfo glyph);
}
