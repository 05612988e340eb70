/// <summary>
/// Builds table blocks and can repeat headers. It merges integer-keyed rows and cells under row and
/// column merge switches, swaps two cell styles and reports whether it is empty.
/// </summary>
internal interface ITableBuilder
{
	TableBlock CreateBlock(bool repeatHeader);
	bool IsEmpty();
	TableBlock Merge(KeyOrderedDictionary<int, System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<CellStyle>>> rows, System.Collections.Generic.Dictionary<int, CellStyle> cells, bool mergeRows, bool mergeColumns);
	void Swap(CellStyle first, CellStyle second);
}
