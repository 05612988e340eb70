/*
 * Approximates cubic Bézier segments with quadratic ones by recursive halving and hands each piece
 * to QuadTo, while tracking the current pen position in CurrentX/CurrentY. CubicTo reads that
 * position as the curve's start point and updates it to the end point afterwards, so MoveTo or an
 * earlier segment must set it first. MoveTo and LineTo only move that position and emit nothing.
 * Main runs sample paths through a BoundsSetter built with 0.5.
 */
using System.Drawing;

internal abstract class FlatteningPathBuilder : PathFlattener
{
    /// <summary>
    /// Holds the square of the constructor argument so the error test can compare squared distances
    /// without a square root.
    /// </summary>
    private double toleranceSquared;

    protected internal FlatteningPathBuilder(double a) { toleranceSquared = a * a; }

    public override void MoveTo(double a, double b) { CurrentX = a; CurrentY = b; }
    public override void LineTo(double a, double b) { CurrentX = a; CurrentY = b; }
    /// <summary>
    /// Coordinates are narrowed to float here, so the flattening works at single precision.
    /// </summary>
    public override void CubicTo(double a, double b, double c, double d, double e, double f)
    {
        PointF p1 = new PointF((float)CurrentX, (float)CurrentY);
        PointF p2 = new PointF((float)a,    (float)b);
        PointF p3 = new PointF((float)c,    (float)d);
        PointF p4 = new PointF((float)e,    (float)f);
        FlattenCubic(p1, p2, p3, p4);
        CurrentX = e;
        CurrentY = f;
    }
    /// <summary>
    /// Resets the current point to the origin rather than to the subpath's start.
    /// </summary>
    public override void ClosePath() { CurrentX = 0; CurrentY = 0; }

    /// <summary>
    /// Intersects line a-b with line d-c, which are the two end tangents of the cubic. If both
    /// lines are parallel, it returns the midpoint of b and c.
    /// </summary>
    public static PointF ComputeIntersection(PointF a, PointF b, PointF c, PointF d)
    {
        PointF zf;
        float v1 = b.X - a.X;
        float v2 = c.X - d.X;
        if (v1 == 0f && v2 == 0f)
        {
            zf = Midpoint(b, c);
        }
        else
        {
            float fc1 = (b.Y - a.Y) / v1;
            float fc2 = (c.Y - d.Y) / v2;
            // When exactly one tangent is vertical, its x is fixed and the other line's slope
            // gives y; the slope computed from a zero run is never used.
            if (v1 == 0f)
            {
                zf = new PointF(a.X, fc2 * (a.X - d.X) + d.Y);
            }
            else if (v2 == 0f)
            {
                zf = new PointF(d.X, fc1 * (d.X - a.X) + a.Y);
            }
            else if (fc1 == fc2)
            {
                zf = Midpoint(b, c);
            }
            else
            {
                // Solves y = fc1(x - a.X) + a.Y = fc2(x - d.X) + d.Y for x.
                float d_x = (-fc2 * d.X + d.Y + fc1 * a.X - a.Y) / (fc1 - fc2);
                float d_y = fc1 * (d_x - a.X) + a.Y;
                zf = new PointF(d_x, d_y);
            }
        }
        return zf;
    }
    public static PointF Midpoint(PointF a, PointF b)
    {
        PointF zf = new PointF((a.X + b.X) / 2f, (a.Y + b.Y) / 2f);
        return zf;
    }
    public virtual void FlattenCubic(PointF a, PointF b, PointF c, PointF d)
    {
        // The tangent intersection becomes the control point of the candidate quadratic that
        // shares the cubic's end points.
        PointF zf1 = ComputeIntersection(a, b, c, d);
        // This is the gap at t = 0.5 between the quadratic's point (a + 2q + d)/4 and the cubic's
        // point (a + 3b + 3c + d)/8. For a=(0,0), b=(0,1), c=(1,1), d=(1,0), both tangents are
        // vertical, so q=(0.5,1) and the gap is (0,-0.25); its square, 0.0625, is within a
        // tolerance of 0.5 (squared 0.25), so one QuadTo is emitted.
        double fd1 = (a.X + d.X + zf1.X * 4f - (b.X + c.X) * 3f) * 0.125;
        double fd2 = (a.Y + d.Y + zf1.Y * 4f - (b.Y + c.Y) * 3f) * 0.125;
        if (fd1 * fd1 + fd2 * fd2 > toleranceSquared)
        {
            // de Casteljau split at t = 0.5: zf7 lies on the curve, and each half keeps its own
            // control points, so every half is tested again.
            PointF zf2 = Midpoint(a, b);
            PointF zf3 = Midpoint(b, c);
            PointF zf4 = Midpoint(c, d);
            PointF zf5 = Midpoint(zf2, zf3);
            PointF zf6 = Midpoint(zf3, zf4);
            PointF zf7 = Midpoint(zf5, zf6);
            FlattenCubic(a, zf2, zf5, zf7);
            FlattenCubic(zf7, zf6, zf4, d);
        }
        else
        {
            QuadTo(zf1.X, zf1.Y, d.X, d.Y);
        }
    }
    public static void Main(string[] a)
    {
        IPathBuilder5 builder = new BoundsSetter(0.5);
        builder.MoveTo(20d, 20d);
        builder.CubicTo(20d, 40d, 40d, 60d, 60d, 60d);
        builder.MoveTo(20d, 20d);
        builder.CubicTo(20d, 40d, 60d, 60d, 40d, 60d);
        builder.MoveTo(183d, 149d);
        builder.CubicTo(189d, 291d, 256d, 347d, 295d, 244d);
        builder.CubicTo(334d, 141d, 286d, 216d, 214d, 228d);
        builder.CubicTo(142d, 240d, 142d, 256d, 176d, 284d);
    }
}
