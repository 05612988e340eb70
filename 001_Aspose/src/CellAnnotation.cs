/*
 * Holds a target cell with its hyperlink, comment, CellRange2 and visibility flag.
 */
using Aspose.Cells;

internal sealed class CellAnnotation
{
	internal Aspose.Cells.Hyperlink LinkTarget;
	internal Aspose.Cells.Cell TargetCell;
	internal CellRange2 Style;
	internal bool IsVisible;
	internal Aspose.Cells.Comment CellNote;
}
