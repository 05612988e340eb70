/// <summary>
/// Exposes a read-only list of gru items.
/// </summary>
internal interface IReadOnlyGlyphList {
	// Метаданные: Методы
	System.Collections.Generic.IReadOnlyList<gru> GetGlyphs();
}
