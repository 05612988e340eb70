/// <summary>
/// Document writer for text blocks and lines. It has indexed styles, line-cap control and a commit
/// step. Glyph output takes character, code and width arrays plus a vertical flag.
/// </summary>
internal interface ITextBlockWriter : IDocumentWriter
{
	rod GetStyle();
	int GetStyleCount();
	rod GetStyleAt(int index);
	void BeginBlock();
	void EndBlock();
	void BeginLine();
	void EndLine();
	void SetLineCap(int lineCap);
	void ClearLineCap();
	void ApplyStyle(int index, wem style);
	void Commit();
	void WriteGlyphs(char[] characters, int[] codes, int[] widths, bool vertical);
}
