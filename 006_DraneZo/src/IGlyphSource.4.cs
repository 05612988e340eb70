/// <summary>
/// Supplies the fill and stroke ColorValue for a GlyphKey.
/// </summary>
internal interface IGlyphSource
{
    ColorValue GetFillColor(GlyphKey key);
    ColorValue GetStrokeColor(GlyphKey key);
}
