/// <summary>
/// Measures text in a font at a size and returns vertical and horizontal advances, per-glyph
/// advances and a contextual-kerning flag through out parameters. MeasureText also takes a vertical
/// flag; MeasureGlyphs does not.
/// </summary>
internal interface ITextLayouter
{
	void MeasureText(IDocumentContext font, scb numbers, double size, out double vadvance, out double hadvance, out uet[] advances, out bool hasContextualKerning, bool vertical);

	void MeasureGlyphs(IDocumentContext font, scb numbers, double size, out double vadvance, out double hadvance, out uet[] advances, out bool hasContextualKerning);
}
