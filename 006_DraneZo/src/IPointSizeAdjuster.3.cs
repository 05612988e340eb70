/*
 * Adjust takes location and size by ref, so it can rewrite both in place. It returns a bool.
 */
using System.Drawing;

internal interface IPointSizeAdjuster
{
    bool Adjust(ref PointF location, ref SizeF size);
}
