/*
 * Cell-kind range record. The constructor stores the shape type and index in inherited fields and
 * starts in CellKind2.Cell mode; CopyFrom copies only row, column and mode.
 */
using System.Runtime.CompilerServices;

internal sealed class CellRecord5 : CodeConverter
{
	internal int RowIndex;

	internal int ColumnIndex;

	internal CellKind2 Mode;

	internal CellRecord5(ShapeType type, int index)
	{
		boim = index;
		boil = type;
		Mode = CellKind2.Cell;
	}

	[SpecialName]
	internal override RangeKind BuildNode()
	{
		return RangeKind.Cell;
	}

	internal void CopyFrom(CellRecord5 source, Aspose.Cells.CopyOptions options)
	{
		RowIndex = source.RowIndex;
		ColumnIndex = source.ColumnIndex;
		Mode = source.Mode;
	}
}
