/// <summary>
/// Reports glyph id, font, style and vertical flag, and bounds within an IRenderContext.
/// </summary>
internal interface ITextMeasurer : IAsyncRenderer
{
    bool IsVertical();

    snc GetFont();

    ushort GetGlyphId();

    sot GetStyle();

    System.Drawing.RectangleF GetBounds(IRenderContext context);
}
