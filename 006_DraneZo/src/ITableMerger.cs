/// <summary>
/// Merges two glyph sets under a name into a CompositeFontProgram. The sets can be Glyph arrays,
/// uint arrays, or dictionaries from uint to Glyph.
/// </summary>
internal interface ITableMerger
{
    CompositeFontProgram Merge(Glyph[] first, Glyph[] second, string name);

    CompositeFontProgram Merge(uint[] first, uint[] second, string name);

    CompositeFontProgram Merge(System.Collections.Generic.IDictionary<uint, Glyph> first, System.Collections.Generic.IDictionary<uint, Glyph> second, string name);
}
