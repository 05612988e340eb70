/*
 * Declares TryGetBounds, which takes a PointF location and a SizeF size by ref, so the implementer
 * can read and overwrite both, and returns a bool.
 */
using System.Drawing;

internal interface IBoundsProvider
{
	bool TryGetBounds(ref PointF location, ref SizeF size);
}
