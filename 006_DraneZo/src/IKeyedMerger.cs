/// <summary>
/// Merges two glyph sets into a named FontFile2, taking glyph arrays, code arrays or code-to-glyph
/// dictionaries.
/// </summary>
internal interface IKeyedMerger
{
	FontFile2 Merge(Glyph[] first, Glyph[] second, string name);
	FontFile2 Merge(uint[] first, uint[] second, string name);
	FontFile2 Merge(System.Collections.Generic.IDictionary<uint, Glyph> first, System.Collections.Generic.IDictionary<uint, Glyph> second, string name);
}
