/*
 * Holds one cell's alignment, orientation and wrap settings with a style; IsSameKey compares only
 * those three, ignoring kind, version, style and isSet.
 */
using Aspose.Cells;

internal sealed class CellStyleKey
{
	internal CellStyleKey()
	{
	}

	internal bool IsSameKey(CellStyleKey c)
	{
		return this.orientation == c.orientation && this.alignment == c.alignment && this.wrapText == c.wrapText;
	}

	internal int kind;

	internal int version = 1;

	internal int alignment;

	internal int orientation = 15;

	internal bool wrapText;

	internal Style style;

	internal bool isSet;
}
