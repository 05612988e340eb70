/*
 * Flattens cubic Bézier curves into straight segments for a path builder. CubicTo wraps the curve
 * in a BezierSegment and keeps halving any piece whose flatness exceeds the tolerance. It then
 * emits one LineTo per flat piece, ending at that piece's end point, in order along the curve.
 * Each segment reads the shared tolerance through its owner, and the original control points still
 * go to the base CubicTo afterwards.
 */
using System;
using System.Drawing;

internal abstract class CurveFlattener : PathBuilderBase
{
    /// <summary>
    /// Mutable cubic segment: Subdivide shrinks it in place to its first half.
    /// </summary>
    internal sealed class BezierSegment
    {
        private readonly CurveFlattener owner;

        internal PointF Start;

        internal PointF Control1;

        internal PointF Control2;

        internal PointF End;

        public BezierSegment(CurveFlattener owner, PointF start, PointF control1, PointF control2, PointF end)
        {
            this.owner = owner;
            Start = start;
            Control1 = control1;
            Control2 = control2;
            End = end;
        }

        /// <summary>
        /// Returns the larger distance of the two control points from the start-to-end chord. If
        /// start and end lie within tolerance on both axes, the chord is degenerate, so the
        /// Manhattan distance from the start is used instead. Otherwise the chord is the line
        /// num3*x + num4*y = offset; for example, start (0,0), end (10,0) and control (3,4) give
        /// length 10 and distance 4.
        /// </summary>
        public double GetFlatness()
        {
            double x = Start.X;
            double y = Start.Y;
            double x2 = Control1.X;
            double y2 = Control1.Y;
            double x3 = Control2.X;
            double y3 = Control2.Y;
            double x4 = End.X;
            double y4 = End.Y;
            double result;
            if (Math.Abs(x - x4) < owner.tolerance && Math.Abs(y - y4) < owner.tolerance)
            {
                double num = Math.Abs(x2 - x) + Math.Abs(y2 - y);
                double num2 = Math.Abs(x3 - x) + Math.Abs(y3 - y);
                result = Math.Max(num2, num);
            }
            else
            {
                double num3 = y - y4;
                double num4 = x4 - x;
                double num5 = Math.Sqrt(num3 * num3 + num4 * num4);
                double offset = x4 * y - x * y4;
                double num6 = Math.Abs(num3 * x3 + num4 * y3 - offset) / num5;
                double num7 = Math.Abs(num3 * x2 + num4 * y2 - offset) / num5;
                result = Math.Max(num6, num7);
            }
            return result;
        }

        /// <summary>
        /// Splits at t = 0.5 by repeated midpoints. This segment becomes the first half and the
        /// returned one becomes the second half, and both share point6. The result is built before
        /// End is overwritten because it needs the old End.
        /// </summary>
        public BezierSegment Subdivide()
        {
            PointF point = Midpoint(Start, Control1);
            PointF point2 = Midpoint(Control1, Control2);
            PointF point3 = Midpoint(Control2, End);
            PointF point4 = Midpoint(point, point2);
            PointF point5 = Midpoint(point2, point3);
            PointF point6 = Midpoint(point4, point5);
            BezierSegment result = new BezierSegment(owner, point6, point5, point3, End);
            Control1 = point;
            Control2 = point4;
            End = point6;
            return result;
        }

        public PointF Midpoint(PointF a, PointF b)
        {
            return new PointF((a.X + b.X) / 2f, (a.Y + b.Y) / 2f);
        }

        public PointF GetEnd()
        {
            return End;
        }
    }

    private double tolerance;

    protected internal CurveFlattener(double tolerance)
    {
        this.tolerance = tolerance;
    }

    public override void CubicTo(double a, double b, double c, double d, double e, double f)
    {
        int pending = 0;
        int done = 0;
        BezierSegment[] array = new BezierSegment[64];
        BezierSegment[] array2 = new BezierSegment[64];
        array[pending++] = new BezierSegment(this, new PointF((float)CurrentX, (float)CurrentY), new PointF((float)a, (float)b), new PointF((float)c, (float)d), new PointF((float)e, (float)f));
        // A split pushes the first half and then the second, so the later half pops first and flat
        // pieces land in array2 in reverse curve order.
        while (pending > 0)
        {
            BezierSegment segment = array[--pending];
            if (segment.GetFlatness() > tolerance)
            {
                BezierSegment second = segment.Subdivide();
                array[pending++] = segment;
                array[pending++] = second;
            }
            else
            {
                array2[done++] = segment;
            }
        }
        // Popping reverses that order again. A curve split once into A and B stores B and then A,
        // so it draws to A's end and then to B's end.
        while (done > 0)
        {
            PointF point = array2[--done].GetEnd();
            LineTo(point.X, point.Y);
        }
        base.CubicTo(a, b, c, d, e, f);
    }
}
