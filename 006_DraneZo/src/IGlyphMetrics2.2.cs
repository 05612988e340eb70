/// <summary>
/// Glyph metrics: a name, float width and height, integer ascent, descent and line gap, and a width
/// check.
/// </summary>
internal interface IGlyphMetrics2
{
    string GetName();
    float GetWidth();
    float GetHeight();
    int GetAscent();
    int GetDescent();
    int GetLineGap();
    bool HasWidth(double width);
}
