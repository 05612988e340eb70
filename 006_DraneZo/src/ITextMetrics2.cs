/// <summary>
/// Font metrics contract: family name, ascent, descent, glyph count, units per em, flags, and a
/// scalability test for a double.
/// </summary>
internal interface ITextMetrics2
{
    string GetFamilyName();
    float GetAscent();
    float GetDescent();
    int GetGlyphCount();
    int GetUnitsPerEm();
    int GetFlags();
    bool IsScalable(double p0);
}
