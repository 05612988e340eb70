/// <summary>
/// Swaps one font for another, reports whether a replacement occurred and exposes a document
/// cursor.
/// </summary>
internal interface IFontReplacer
{
	void ReplaceFont(DraneZo.Text.Font oldFont, DraneZo.Text.Font newFont);
	bool IsFontReplaced();
	IDocumentCursor GetCursor();
}
