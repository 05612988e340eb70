/*
 * Copyable mapper turning a RectangleF and iiy into hyy, optionally clipped, with an emptiness
 * test.
 */
using System.Drawing;

internal interface IRectangleMapper
{
	IRectangleMapper Copy();

	hyy Map(RectangleF bounds, iiy dimension, bool clip);

	bool IsEmpty();
}
