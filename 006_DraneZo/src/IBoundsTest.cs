/*
 * Tests whether a location and size fit; both are passed by ref, so an implementation may change
 * them.
 */
using System.Drawing;

internal interface IBoundsTest
{
	bool Fits(ref PointF location, ref SizeF size);
}
