/// <summary>
/// Codec over a TrueTypeFontProgram state: decodes strings, encodes nodes, reads characters or
/// escapes by index, and maps nodes or indexes to Glyph2 values.
/// </summary>
internal interface IEncodingCodec : IStringNormalizer {
	// Метаданные: Методы
	TrueTypeFontProgram GetState();
	void Reset();
	string Decode(string p0, bool p1, bool p2);
	void Encode(IDocumentNode p0, bool p1);
	char ReadChar(int p0, bool p1);
	void ReadEscape(int p0, bool p1, ref RegexMatchState p2);
	Glyph2[] GetGlyphs(IDocumentNode p0);
	Glyph2[] GetGlyphs(IDocumentNode p0, bool p1);
	Glyph2 GetGlyph(int p0);
	Glyph2 GetGlyph(int p0, bool p1);
}
