/// <summary>
/// Supplies a glyph's float ascent and descent and its char symbol.
/// </summary>
internal interface IGlyphMetrics3
{
    float GetAscent();

    char GetSymbol();

    float GetDescent();
}
