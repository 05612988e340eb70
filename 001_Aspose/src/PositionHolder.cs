/*
 * A mutable pair of integer offsets, X and Y, with no behavior.
 */
using Aspose.Cells;

internal sealed class PositionHolder
{
	public int OffsetX;

	public int OffsetY;
}
