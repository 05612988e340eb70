/*
 * Provides stateless geometry helpers. One builds a matrix that maps one rectangle onto another
 * from their centres and size ratios. One computes cubic control points from three quadratic
 * points. One maps a rectangle through a matrix and normalises the result.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using DraneZo;
using DraneZo.Text;
using DraneZo.Facades;

/// <summary>
/// Provides shared transform methods
/// </summary>
internal static class GeometryHelper4
{
    /// <summary>
    /// Creates transform matrix 
    /// </summary>
    /// <param name="fromBox">Original rectangle</param>
    /// <param name="toBox">Result rectangle</param>
    /// <returns>Transform matrix</returns>
    public static IPathBuilder4 BuildFitMatrix(IGraphicsFactory factory, System.Drawing.RectangleF fromBox, System.Drawing.RectangleF toBox)
    {
        var matrix = factory.GetMatrix();
        // Centre of fromBox: a box at (10, 20) sized 100 by 50 gives (60, 45).
        var ox = fromBox.X + fromBox.Width /
            2.0f;
        var oy = fromBox.Y + fromBox.Height /
            2.0f;

        // The matrix receives the negated source centre here, then the scale ratios and the target
        // centre, each of the later two with MatrixOrderKind.Prepend.
        matrix.CurveTo(-ox, -oy);
        // A toBox of 200 by 100 over a fromBox of 100 by 50 gives factors 2 and 2; a zero width or
        // height in fromBox makes the float division give infinity or NaN.
        var scaleX = toBox.Width / fromBox.Width;
        var scaleY = toBox.Height / fromBox.Height;
        matrix.LineTo(scaleX, scaleY, MatrixOrderKind.Prepend);
        var cx = toBox.X + toBox.Width /
            2.0f;
        var cy = toBox.Y + toBox.Height /
            2.0f;
        matrix.CurveTo(cx, cy, MatrixOrderKind.Prepend);
        return matrix;
    }


    public static System.Drawing.PointF[] GetBezierControlPoints(System.Drawing.PointF p1, System.Drawing.PointF p2, System.Drawing.PointF p3)
    {
        // These are the inner control points of the cubic curve equal to the quadratic curve from
        // p1 to p3 with control point p2: p1 (0,0), p2 (3,3), p3 (6,0) give (2,2) and (4,2).
        return new[] {
            new System.Drawing.PointF(0.33333334f * p1.X + 0.6666667f * p2.X,
                                      0.33333334f * p1.Y + 0.6666667f * p2.Y),
            new System.Drawing.PointF(0.6666667f * p2.X + 0.33333334f * p3.X,
                                      0.6666667f * p2.Y + 0.33333334f * p3.Y),
        };
    }

    /// <summary>
    /// Transforms rectangle
    /// </summary>
    /// <param name="rect">Original rectangle</param>
    /// <param name="matrix">Transform matrix</param>
    /// <returns>Result rectangle</returns>
    public static System.Drawing.RectangleF TransformBounds(System.Drawing.RectangleF rect, IPathBuilder4 matrix)
    {
        // Only the top-left and bottom-right corners are mapped, so the result is the box those
        // two points span.
        var p = new System.Drawing.PointF[] { rect.Location, new System.Drawing.PointF(rect.Right, rect.Bottom) };
        // The array is read back after this call, so the result depends on AddPoints writing the
        // mapped points into p.
        matrix.AddPoints(p);
        // Min and max reorder the corners, so a transform that flips an axis still yields a
        // non-negative width and height.
        var res = System.Drawing.RectangleF.FromLTRB(
            System.Math.Min(p[0].X, p[1].X),
            System.Math.Min(p[0].Y, p[1].Y),
            System.Math.Max(p[0].X, p[1].X),
            System.Math.Max(p[0].Y, p[1].Y)
        );
        return res;
    }
}
