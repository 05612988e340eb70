/// <summary>
/// Contract that looks up glyph info for a PDF action, with a create flag and optional glyph
/// options.
/// </summary>
internal interface IGlyphSource2
{
	GlyphInfo GetGlyph(IPdfAction action, bool create);

	GlyphInfo GetGlyphWith(IPdfAction action, bool create, GlyphOptions options);
}
