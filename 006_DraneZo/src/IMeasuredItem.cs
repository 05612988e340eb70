/// <summary>
/// Glyph metrics extended with an integer measured width and height.
/// </summary>
internal interface IMeasuredItem : IGlyphMetrics
{
    int GetMeasureWidth();
    int GetMeasureHeight();
}
