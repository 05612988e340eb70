/// <summary>
/// Font-aware text helpers: a key and a symbolic check per font, an id-to-name map for a
/// collection, and text replacement in a text-show operator.
/// </summary>
internal interface ITextDecoder {
	// Метаданные: Методы
	string GetFontKey(FontMetrics2 p0);
	bool IsSymbolic(FontMetrics2 p0);
	System.Collections.Generic.Dictionary<int, string> GetFontNames(DraneZo.Text.FontCollection p0);
	void ReplaceText(DraneZo.OperatorCollection p0, DraneZo.Operators.TextShowOperator p1, int p2, FontMetrics2 p3);
}
