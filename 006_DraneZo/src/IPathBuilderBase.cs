/// <summary>
/// Abstract FontBuilder factory with default and empty builders, the same three Create overloads as
/// IBuilderFactory (glyph arrays, code arrays or code-to-glyph dictionaries, each with a string),
/// and internal lists of supported and preferred FontFileFormat values.
/// </summary>
internal abstract class IPathBuilderBase {
	// Метаданные: Методы
	public abstract FontBuilder CreateDefault();
	public abstract FontBuilder CreateEmpty();
	public abstract FontBuilder Create(Glyph2[] p0, Glyph2[] p1, string p2);
	public abstract FontBuilder Create(uint[] p0, uint[] p1, string p2);
	public abstract FontBuilder Create(System.Collections.Generic.IDictionary<uint, Glyph2> p0, System.Collections.Generic.IDictionary<uint, Glyph2> p1, string p2);
	internal abstract FontFileFormat[] GetSupportedFormats();
	internal abstract FontFileFormat[] GetPreferredFormats();
}
