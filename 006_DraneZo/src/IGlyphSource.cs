/// <summary>
/// Renderer extension for one glyph: a bold flag, font file, 16-bit glyph id, metrics, and bounds
/// that depend on a context.
/// </summary>
internal interface IGlyphSource : IRenderer4
{
	bool IsBold();

	AnimatedRect GetFontFile();

	ushort GetGlyphId();

	ImageFilter2 GetMetrics();

	System.Drawing.RectangleF GetBounds(IRenderContext3 context);
}
