/// <summary>
/// Generic factory producing a FontBuilder subtype from glyph arrays, code arrays or code-to-glyph
/// dictionaries, each paired with a string, plus standard and fallback instances.
/// </summary>
internal interface IBuilderFactory<T0> where T0 : FontBuilder {
	// Метаданные: Методы
	T0 Create(Glyph2[] p0, Glyph2[] p1, string p2);
	T0 Create(uint[] p0, uint[] p1, string p2);
	T0 Create(System.Collections.Generic.IDictionary<uint, Glyph2> p0, System.Collections.Generic.IDictionary<uint, Glyph2> p1, string p2);
	T0 CreateStandard();
	T0 CreateFallback();
}
