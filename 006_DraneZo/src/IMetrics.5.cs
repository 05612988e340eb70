/// <summary>
/// Font metrics: a dom metrics object, a czx.dag font kind, float measures from ascent through
/// units per em, and an integer glyph count.
/// </summary>
internal interface IMetrics
{
    dom GetFontMetrics();

    czx.dag GetFontKind();

    float GetAscent();

    float GetDescent();

    float GetLineGap();

    float GetCapHeight();

    float GetXHeight();

    float GetStemWidth();

    float GetItalicAngle();

    float GetUnitsPerEm();

    int GetGlyphCount();
}
