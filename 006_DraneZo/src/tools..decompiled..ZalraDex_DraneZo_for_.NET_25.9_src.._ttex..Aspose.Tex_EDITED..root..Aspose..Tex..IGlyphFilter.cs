/// <summary>
/// fmq filter that decides on qrg glyphs, with an overload that also takes a count and a ref index,
/// which the implementation may update.
/// </summary>
internal interface IGlyphFilter : fmq
{
	bool Accept(qrg glyph);

	bool Accept(qrg glyph, ref int index, int count);
}
