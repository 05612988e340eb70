/// <summary>
/// Glyph source over a stream cursor that fetches glyphs by index or by code, returns a CMap
/// reference and names a pair of glyphs.
/// </summary>
internal interface IGlyphSource : IStreamCursor
{
    IRectangleSettings GetGlyph(int index);
    IRectangleSettings GetGlyphByCode(int code);
    IResourceRef GetCMap();
    string GetName(int first, int second);
    string GetName(IRectangleSettings first, IRectangleSettings second);
}
