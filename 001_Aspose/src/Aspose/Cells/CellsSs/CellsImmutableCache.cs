/*
 * Groups the cell, column style, column width and row height accessors in one holder.
 */
using Aspose.Cells;
namespace Aspose.Cells.CellsSs
{
	internal class CellsImmutableCache
	{
		internal ICellsAccessor CellsAccessor;

		internal IColumnStyleAccessor ColumnStyleAccessor;

		internal IColumnWidthAccessor ColumnWidthAccessor;

		internal IRowHeightAccessor RowHeightAccessor;
	}
}
