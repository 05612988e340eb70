/*
 * Fits a point and a size in place through ref parameters, returning a bool.
 */
using System.Drawing;

interface IRectangleFitter {
    bool Fit(ref PointF point, ref SizeF size);
}
