/*
 * Holds a cell's indent, starting at 0, and a text alignment, starting at General.
 */
using Aspose.Cells;

internal sealed class CellAlignment
{
	internal int Indent;

	internal TextAlignmentType Alignment = TextAlignmentType.General;

	public CellAlignment()
	{
	}
}
