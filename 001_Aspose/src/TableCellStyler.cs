/*
 * Merges a table's style into a cell's format state according to modify flags.
 */
using Aspose.Cells;
using Aspose.Cells.Tables;

internal sealed class TableCellStyler : StyleCacheBase
{
	[FieldFlag]
	private ListObjectCollection tables;

	public TableCellStyler(ListObjectCollection collection)
	{
		tables = collection;
	}

	public void Apply(int tableIndex, int styleIndex, CellFormatState3 state, StyleModifyFlag flags)
	{
		// Runs before the merge so that state owns the style it reads and replaces.
		state.EnsureStyleOwned();
		state.bfef = StyleMerger.CopyStyleChangesByFlags(state.Style, tables[tableIndex].cidm(styleIndex), state.Style.chyv().cjgc(), flags);
	}
}
