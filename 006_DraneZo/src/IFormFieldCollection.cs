/// <summary>
/// Mutable text style extending IRenderStyle and IDisposable, with get and set pairs for font size,
/// line height, alignment, word wrap, font name, families, color and layout. Both WithFont
/// overloads return an IFormFieldCollection, so calls can be chained.
/// </summary>
internal interface IFormFieldCollection : IRenderStyle, System.IDisposable {
	// Метаданные: Методы
	float GetFontSize();
	void SetFontSize(float p0);
	float GetLineHeight();
	void SetLineHeight(float p0);
	dbk.dbl GetAlignment();
	void SetAlignment(dbk.dbl p0);
	bool GetWordWrap();
	void SetWordWrap(bool p0);
	string GetFontName();
	void SetFontName(string p0);
	System.Collections.Generic.IList<ukm> GetFontFamilies();
	void SetFontFamilies(System.Collections.Generic.IList<ukm> p0);
	ilc GetColor();
	void SetColor(ilc p0);
	ITextLayout3 GetLayout();
	void SetLayout(ITextLayout3 p0);
	IFormFieldCollection WithFont(string p0);
	IFormFieldCollection WithFont(System.Collections.Generic.List<ukm> p0);
}
