/*
 * Mutable rectangle of integer edges. The parameterless form starts with Left and Right at -1 and
 * Top and Bottom at 0, and the four-argument form takes left, top, right, bottom in that order.
 */
namespace Aspose.Cells;

internal sealed class BoundingBox
{
	internal int Left = -1;

	internal int Top;

	internal int Right = -1;

	internal int Bottom;

	internal BoundingBox()
	{
	}

	internal BoundingBox(int left, int top, int right, int bottom)
	{
		Left = left;
		Right = right;
		Top = top;
		Bottom = bottom;
	}

	internal void CopyFrom(BoundingBox other)
	{
		Left = other.Left;
		Top = other.Top;
		Right = other.Right;
		Bottom = other.Bottom;
	}
}
