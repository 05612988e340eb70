/*
 * Supplies an array of floating-point rectangles for an object's bounds.
 */
using System.Drawing;

internal interface IBoundsProvider
{
	RectangleF[] GetBounds();
}
