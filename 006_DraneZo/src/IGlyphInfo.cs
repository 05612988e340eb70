/// <summary>
/// Describes one glyph by its char, glyph object, metrics, double width, index and integer code.
/// </summary>
internal interface IGlyphInfo

{
	char GetChar();

	Glyph2 GetGlyph();

	GlyphMetrics GetMetrics();

	double GetWidth();

	int GetIndex();

	int GetCode();

}
