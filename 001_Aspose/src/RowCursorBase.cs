/*
 * Declares only abstract accessors; a subclass supplies the owning cells, their rows, a tree
 * context and the current position.
 */
using Aspose.Cells;

internal abstract class RowCursorBase : LayoutMetricsBase
{
	public abstract CellCollection GetOwner();
	public abstract Aspose.Cells.RowCollection GetRows();
	public abstract int GetRowCount();
	public abstract TreeNode GetContext();
	public abstract Aspose.Cells.Row GetCurrentRow();
	public abstract Aspose.Cells.Cell GetCurrentCell();
}
