/*
 * Scales a point and a size in place through ref parameters, returning a bool.
 */
using System.Drawing;

internal interface IPointScaler
{
    bool   Scale(ref PointF point, ref SizeF size);
}
