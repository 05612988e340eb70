/// <summary>
/// Per-code glyph width, height and metrics queries, plus a writer lookup by glyph key.
/// </summary>
internal interface IGlyphLookup
{
    IPageContentWriter FindGlyph(IGlyphKey key);
    IMetricValue GetWidth(int code);
    IMetricValue GetHeight(int code);
    IGlyphMetrics2 GetMetrics(int code);
}
