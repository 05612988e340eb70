/*
 * Holds one set of cell formatting state: references for the four side borders, the diagonal
 * border and the fill pattern, four boolean layout and protection flags, and the owning worksheet;
 * the constructor sets each field to null or false.
 */
namespace Aspose.Cells;

using Aspose.Cells.Drawing;

internal sealed class CellFormatState2
{
	internal SheetReference LeftBorder;

	internal SheetReference RightBorder;

	internal SheetReference TopBorder;

	internal SheetReference BottomBorder;

	internal SheetReference DiagonalBorder;

	internal SheetReference FillPattern;

	internal bool IsLocked;

	internal bool IsHidden;

	internal bool IsWrapped;

	internal bool IsShrinkToFit;

	internal Worksheet Worksheet;

	internal CellFormatState2()
	{
		LeftBorder = null;
		RightBorder = null;
		TopBorder = null;
		BottomBorder = null;
		DiagonalBorder = null;
		FillPattern = null;
		IsLocked = false;
		IsHidden = false;
		IsWrapped = false;
		IsShrinkToFit = false;
		Worksheet = null;
	}
}
