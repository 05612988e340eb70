/*
 * Adjusts a location and a size in place through ref parameters and returns a bool.
 */
using System.Drawing;

internal interface IPointSizeAdjuster
    {
        bool Adjust(ref PointF location, ref SizeF size);
    }
