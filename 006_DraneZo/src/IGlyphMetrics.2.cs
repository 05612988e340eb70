/// <summary>
/// Glyph name, float advance and bearing, integer ascent, descent and units per em, and a check
/// against a scale factor.
/// </summary>
internal interface IGlyphMetrics
{
    string GetGlyphName();
    float GetAdvance();
    float GetBearing();
    int GetAscent();
    int GetDescent();
    int GetUnitsPerEm();
    bool IsScaled(double factor);
}
