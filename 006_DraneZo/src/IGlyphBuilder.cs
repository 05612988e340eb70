/// <summary>
/// Creates a Glyph2 from a quy and assigns it a numeric code, optionally with a string.
/// </summary>
internal interface IGlyphBuilder {
	// Метаданные: Методы
	Glyph2 CreateGlyph(quy p0);
	void SetCode(Glyph2 p0, uint p1);
	void SetCode(Glyph2 p0, uint p1, string p2);
}
