/*
 * Offers small geometry helpers over System.Drawing rectangles and points, with transforms as
 * ITransformState objects started from an IGradientBuilder identity.
 */
using System;
using System.Drawing;

internal static class GeometryHelper
{
    public static ITransformState BuildFitMatrix(IGradientBuilder a, RectangleF b, RectangleF c)
    {
        ITransformState j = a.Identity();
        // The source centre is moved to the origin, LineTo gets the size ratios (a 10-wide source
        // and 20-wide target give 2), and the target centre comes last. A zero source size yields
        // infinite or NaN ratios, not an exception.
        float k = b.X + (b.Width / 2);
        float l = b.Y + (b.Height / 2);
        j.__na2deddb57dad513005f499d7(-(k), -(l));

        float f = (c.Width / b.Width);
        float g = (c.Height / b.Height);

        j.LineTo(f, g, jya.Prepend);
        float h = c.X + (c.Width / 2);
        float i = c.Y + (c.Height / 2);
        j.__na2deddb57dad513005f499d7(h, i, jya.Prepend);
        return j;
    }

    public static PointF[] ComputeBezierControlPoints(PointF a, PointF b, PointF c)
    {
        // Each control point lies a third of the way from an end point toward b: a=(0,0), b=(3,3),
        // c=(6,0) give (2,2) and (4,2).
        PointF[] curvePoints = new PointF[] {
            new PointF(
            0.33333334F * a.X + 0.6666667F * b.X,
            0.33333334F * a.Y + 0.6666667F * b.Y),

            new PointF(
            0.6666667F * b.X + 0.33333334F * c.X,
            0.6666667F * b.Y + 0.33333334F * c.Y)
        };

        return curvePoints;
    }

    public static RectangleF TransformBounds(RectangleF a, ITransformState b)
    {
        PointF[] transformPoints = new PointF[2] { a.Location, new PointF(a.Right, a.Bottom) };
        b.TransformPoints(transformPoints);
        RectangleF transformedRec = RectangleF.FromLTRB(Math.Min(transformPoints[0].X, transformPoints[1].X), Math.Min(transformPoints[0].Y, transformPoints[1].Y), Math.Max(transformPoints[0].X, transformPoints[1].X), Math.Max(transformPoints[0].Y, transformPoints[1].Y));
        return transformedRec;
    }
}
