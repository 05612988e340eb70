/*
 * Renders one character glyph at an index onto a page and exposes a font resource.
 */
using DraneZo;

internal interface IGlyphRenderer
{
	void RenderGlyph(nmc context, char glyph, int index, Page page, gsv options);

	IConversionRequest GetFontResource();
}
