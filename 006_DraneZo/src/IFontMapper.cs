/// <summary>
/// Records font mappings from metrics or descriptor pairs and exposes them as a font-to-font
/// dictionary.
/// </summary>
internal interface IFontMapper {
	// Метаданные: Методы
	void MapFont(FontMetrics2 p0, FontMetrics2 p1, INodeBase p2);
	void MapFont(FontDescriptor p0, FontDescriptor p1);
	System.Collections.Generic.Dictionary<DraneZo.Text.Font, DraneZo.Text.Font> GetFontMap();
}
