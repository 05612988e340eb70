using System;
using System.Collections.Generic;
using System.Drawing;
using Aspose.Diagram;

/// <summary>
/// Cubic bezier segment.
/// </summary>
internal sealed class BezierSegment2 : GeometrySegment, IVisitor, IContextProvider
{
    /// <summary>
    /// This is null after the parameterless and kind-only constructors. Accept, GetHandler and the
    /// bounds method dereference it, so SetCurve must run first.
    /// </summary>
    private BezierSegment curve;

    /// <summary>
    /// The kind.
    /// </summary>
    private ArgbColor kind = ArgbColor.Black;

    /// <summary>
    /// Initializes a new instance of the <see cref="BezierSegment2"/> class.
    /// </summary>
    public BezierSegment2()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BezierSegment2"/> class.
    /// </summary>
    /// <param name="kind">The kind.</param>
    public BezierSegment2(ArgbColor kind)
    {
        this.kind = kind;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BezierSegment2"/> class.
    /// </summary>
    /// <param name="curve">The curve.</param>
    public BezierSegment2(BezierSegment curve)
    {
        this.curve = curve;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BezierSegment2"/> class.
    /// </summary>
    /// <param name="curve">The curve.</param>
    /// <param name="kind">The kind.</param>
    public BezierSegment2(BezierSegment curve, ArgbColor kind) :
        this(curve)
    {
        this.kind = kind;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BezierSegment2"/> class.
    /// </summary>
    /// <param name="p1">The p1.</param>
    /// <param name="p2">The p2.</param>
    /// <param name="p3">The p3.</param>
    /// <param name="p4">The p4.</param>
    public BezierSegment2(PointF p1, PointF p2, PointF p3, PointF p4)
    {
        curve = new BezierSegment();
        curve.SetStartPoint(p1);
        curve.SetControl1(p2);
        curve.SetControl2(p3);
        curve.SetEndPoint(p4);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BezierSegment2"/> class.
    /// </summary>
    /// <param name="p1">The p1.</param>
    /// <param name="p2">The p2.</param>
    /// <param name="p3">The p3.</param>
    /// <param name="p4">The p4.</param>
    /// <param name="kind">The kind.</param>
    public BezierSegment2(PointF p1, PointF p2, PointF p3, PointF p4, ArgbColor kind) :
        this(p1, p2, p3, p4)
    {
        this.kind = kind;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BezierSegment2"/> class.
    /// </summary>
    /// <param name="points">The points.</param>
    public BezierSegment2(PointF[] points) : this(points[0], points[1], points[2], points[3])
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BezierSegment2"/> class.
    /// </summary>
    /// <param name="points">The points.</param>
    /// <param name="kind">The kind.</param>
    public BezierSegment2(PointF[] points, ArgbColor kind) : this(points[0], points[1], points[2], points[3], kind)
    {

    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BezierSegment2"/> class.
    /// </summary>
    /// <param name="p1">The p1.</param>
    /// <param name="p2">The p2.</param>
    /// <param name="p3">The p3.</param>
    public BezierSegment2(PointF p1, PointF p2, PointF p3)
    {
        curve = new BezierSegment(p1, p2, p3);
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="BezierSegment2"/> class.
    /// </summary>
    /// <param name="p1">The p1.</param>
    /// <param name="p2">The p2.</param>
    /// <param name="p3">The p3.</param>
    /// <param name="kind">The kind.</param>
    public BezierSegment2(PointF p1, PointF p2, PointF p3, ArgbColor kind) :
        this(p1, p2, p3)
    {

        this.kind = kind;
    }

    /// <summary>
    /// Gets the curve.
    /// </summary>
    /// <returns>The curve.</returns>
    public BezierSegment GetCurve()
    {
        return curve;
    }

    /// <summary>
    /// Sets the curve.
    /// </summary>
    /// <param name="curve">The curve.</param>
    public void SetCurve(BezierSegment curve)
    {
        this.curve = curve;
    }

    /// <summary>
    /// Lets the visitor visit this segment.
    /// </summary>
    /// <param name="visitor">The visitor.</param>
    public override void Apply(NodeVisitor visitor)
    {
        visitor.Visit(this);
    }

    /// <summary>
    /// Updates the points.
    /// </summary>
    /// <param name="transform">The transform matrix.</param>
    public void Accept(TransformMatrix transform)
    {
        // The four points are gathered so yme can map them in one call, then written back by the
        // same index. The order start, control 1, control 2, end must match on both sides.
        PointF[] points = new PointF[4];
        points[0] = curve.GetStartPoint();
        points[1] = curve.GetControl1();
        points[2] = curve.GetControl2();
        points[3] = curve.GetEndPoint();
        transform.yme(points);
        curve.SetStartPoint(points[0]);
        curve.SetControl1(points[1]);
        curve.SetControl2(points[2]);
        curve.SetEndPoint(points[3]);
    }

    /// <summary>
    /// Returns deep copy of item.
    /// </summary>
    public GeometrySegment GetHandler()
    {
        // The copy gets its own BezierSegment, so transforming it through Accept leaves this
        // segment's curve unchanged; kind is carried over.
        BezierSegment copy = new BezierSegment();
        copy.SetStartPoint(new PointF(curve.GetStartPoint().X, curve.GetStartPoint().Y));
        copy.SetEndPoint(new PointF(curve.GetEndPoint().X, curve.GetEndPoint().Y));
        copy.SetControl1(new PointF(curve.GetControl1().X, curve.GetControl1().Y));
        copy.SetControl2(new PointF(curve.GetControl2().X, curve.GetControl2().Y));

        BezierSegment2 segment = new BezierSegment2(copy, kind);
        segment.curve = copy;
        return segment;
    }

    /// <summary>
    /// Gets the maximum and minimum points of the shape.
    /// </summary>
    /// <param name="min">The min point.</param>
    /// <param name="max">The max point.</param>
    /// <param name="transform">The transform matrix.</param>
    public override void Apply(ref PointF min, ref PointF max, TransformMatrix transform)
    {
        PointF[] points;
        float maxX = 0;
        float maxY = 0;
        float minX = 0;
        float minY = 0;
        // The first sampled point seeds all four extremes, so the zero starting values never enter
        // the box. For four points the flattened list always has samples.
        bool first = true;

        points = new PointF[4];
        points[0] = curve.GetStartPoint();
        points[1] = curve.GetControl1();
        points[2] = curve.GetControl2();
        points[3] = curve.GetEndPoint();
        PointF[] pts = points;
        // Bounds come from sampled points on the curve, not from the control points, so a control
        // point lying off the curve does not widen the box.
        PointF[] flattened = FlattenCurve(pts);

        foreach (PointF pt in flattened)
        {
            if (first)
            {
                maxX = pt.X;
                maxY = pt.Y;
                minX = pt.X;
                minY = pt.Y;
                first = false;
            }
            else
            {
                if (pt.X > maxX)
                {
                    maxX = pt.X;
                }

                if (pt.Y > maxY)
                {
                    maxY = pt.Y;
                }

                if (pt.X < minX)
                {
                    minX = pt.X;
                }

                if (pt.Y < minY)
                {
                    minY = pt.Y;
                }
            }
        }

        // min and max are overwritten, not merged with what the caller passed in. Combining
        // several segments is left to the caller.
        min.X = minX;
        min.Y = minY;
        max.X = maxX;
        max.Y = maxY;
    }

    /// <summary>
    /// Evaluates the cubic bezier curve at the given parameter.
    /// </summary>
    /// <param name="t">The t.</param>
    /// <param name="p1">The p1.</param>
    /// <param name="p2">The p2.</param>
    /// <param name="p3">The p3.</param>
    /// <param name="p4">The p4.</param>
    /// <returns>A PointF.</returns>
    internal static PointF EvaluateBezierPoint(double t, PointF p1, PointF p2, PointF p3, PointF p4)
    {
        double u, t3, t2, u3, u2;
        PointF result;
        result = new PointF();
        // This is the Bernstein form with weights (1−t)³, 3(1−t)²t, 3(1−t)t² and t³. At t = 0.5
        // they are 0.125, 0.375, 0.375 and 0.125; t = 0 gives p1 and t = 1 gives p4.
        t3 = t * t * t;
        t2 = t * t;
        u = 1d - t;
        u3 = u * u * u;
        u2 = u * u;

        // The sum is computed in double and cast to float only at the end.
        result.X = (float)(u3 * p1.X + 3 * u2 * t * p2.X + 3 * u * t2 * p3.X + t3 * p4.X);
        result.Y = (float)(u3 * p1.Y + 3 * u2 * t * p2.Y + 3 * u * t2 * p3.Y + t3 * p4.Y);
        return result;
    }

    /// <summary>
    /// Creates the points
    /// </summary>
    /// <param name="points">The control points.</param>
    /// <returns>An array of PointF</returns>
    internal static PointF[] FlattenCurve(PointF[] points)
    {
        // The array must hold 3n + 1 points: 4 for one segment, 7 for two, with each later segment
        // reusing the previous end as its start. An empty array throws here, while a single point
        // passes and yields an empty result.
        if ((points.Length - 1) % 3 != 0)
        {
            throw new ArgumentException(IXConst.INVALID_NUMBER + points.Length + IXConst.POINTS);
        }

        int index, i;
        List<PointF> result;
        double t;
        PointF start;
        int segment;
        PointF control1, control2, end;
        double step;
        PointF[] flattened;
        int segmentCount = (points.Length - 1) / 3;

        result = new List<PointF>();
        start = points[0];
        index = 1;
        for (segment = 0; segment < segmentCount; segment++)
        {
            t = 0d;
            control1 = points[index++];
            control2 = points[index++];
            end = points[index++];
            // The control polygon length bounds the arc length from above and picks the sampling
            // density. Under 100 the step is 0.1, about 11 samples; otherwise it is 0.01, about
            // 101 samples.
            double length = GetDistance(start, control1) + GetDistance(control1, control2) + GetDistance(control2, end);

            step = length < 100 ? 0.1 : 0.01;
            // The limit sits half a step past 1 so the sample near t = 1 is still taken despite
            // rounding in the repeated addition.
            double limit = 1 + step / 2;
            while (t < limit)
            {
                result.Add(EvaluateBezierPoint(t, start, control1, control2, end));
                t = t + step;
            }

            // The shared end point is sampled again as the next segment's t = 0. This duplicates
            // it without changing the bounds.
            start = end;
        }

        flattened = new PointF[result.Count];
        for (i = 0; i < result.Count; i++)
        {
            flattened[i] = result[i];
        }

        return flattened;
    }

    /// <summary>
    /// Gets the distance.
    /// </summary>
    /// <param name="p1">The p1.</param>
    /// <param name="p2">The p2.</param>
    /// <returns>A double.</returns>
    private static double GetDistance(PointF p1, PointF p2)
    {
        double dx = p2.X - p1.X;
        double dy = p2.Y - p1.Y;

        return Math.Sqrt((dx * dx) + (dy * dy));
    }

    /// <summary>
    /// Gets the kind.
    /// </summary>
    public ArgbColor GetKind()
    {
        return kind;
    }

    /// <summary>
    /// Sets the kind.
    /// </summary>
    /// <param name="kind">The kind.</param>
    public void SetKind(ArgbColor kind)
    {
        this.kind = kind;
    }
}
