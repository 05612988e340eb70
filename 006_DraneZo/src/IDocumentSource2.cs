/// <summary>
/// Exposes a glyph table, a font subset and a character map, and tries to fetch an indexed page's
/// text layout.
/// </summary>
internal interface IDocumentSource2

{
	GlyphTable GetPages();

	FontSubset GetSubset();

	CharMap2 GetSettings();

	bool TryGetPage(ICompressionFactory factory, IShapeFactory shapes, int index, IDocumentContext3 context, out ITextLayout3 layout);

}
