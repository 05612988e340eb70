/// <summary>
/// Font-bound text decoder that turns codes or string items into characters, delimiters and glyphs,
/// each with optional decoding, and that can be reset.
/// </summary>
internal interface ITextBuffer2 : tkk
{
	EmbeddableFont GetFont();

	void Reset();

	string Decode(string text, bool trim, bool normalize);

	void Append(IBookmarkItem item, bool decode);

	char GetChar(int code, bool decode);

	void GetDelimiters(int code, bool decode, ref DelimiterSet delimiters);

	pkl[] GetGlyphs(IBookmarkItem item);

	pkl[] GetGlyphs(IBookmarkItem item, bool decode);

	pkl GetGlyph(int code);

	pkl GetGlyph(int code, bool decode);
}
