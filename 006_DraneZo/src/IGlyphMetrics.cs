/// <summary>
/// Glyph metrics contract: path, transform, ascent, descent, line gap, advance width, both
/// bearings, minimum coordinates and glyph index.
/// </summary>
internal interface IGlyphMetrics
{
    MeasurementProvider GetGlyphPath();
    EnumNameParser.AnchorPosition GetTransform();
    float GetAscent();
    float GetDescent();
    float GetLineGap();
    float GetAdvanceWidth();
    float GetLeftBearing();
    float GetRightBearing();
    float GetXMin();
    float GetYMin();
    int GetGlyphIndex();
}
