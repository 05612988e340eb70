/*
 * Builds one side of a rounded rectangle as a path made of a corner arc, the straight edge and the
 * next corner arc. Each of the four static tables encodes one side as normalized factors. BuildArc
 * scales those factors by the bounds and the two corner radii, and segmentKinds tells it whether
 * each entry moves the pen, draws a line or draws a cubic Bezier. The four public methods only
 * choose which table to pass. The top table runs left to right, the right table top to bottom, the
 * bottom table right to left and the left table bottom to top.
 */
using System;
using System.Drawing;

internal sealed class ArcCurveBuilder
{
    /// <summary>
    /// Control-point offset for a quarter-ellipse, measured from the box corner in radius units.
    /// The standard Bezier circle constant 4/3(√2−1) ≈ 0.5523, halved, gives a handle of ≈ 0.2761
    /// for an arc whose radius is 0.5. This value is therefore 0.5 − 0.2761 ≈ 0.2239.
    /// </summary>
    private static readonly double controlOffset = 0.5 - 0.6666666666666666 * (Math.Sqrt(2.0) - 1.0);

    /// <summary>
    /// Kind of each segment by index: 0 sets the pen from one point without drawing, 3 is a cubic
    /// Bezier from three points, and 1 is a line to one point. Each table row must match its kind,
    /// with 4 factors per point: 4 factors for kinds 0 and 1, and 12 for kind 3.
    /// </summary>
    private static readonly int[] segmentKinds = new int[4] { 0, 3, 1, 3 };

    /// <summary>
    /// Each point uses four factors (fx, frx, fy, fry), so x = X + fx*Width + frx*radiusX and y = Y
    /// + fy*Height + fry*radiusY. Arcs use half the given radius. This table starts on the left
    /// edge, curves over the top-left corner, runs along the top and curves down around the
    /// top-right corner.
    /// </summary>
    private static readonly double[][] topLeftSegments = new double[4][]
    {
        new double[4] { 0.0, 0.0, 0.0, 0.5 },
        new double[12]
        {
            0.0, 0.0, 0.0, controlOffset, 0.0, controlOffset, 0.0, 0.0, 0.0, 0.5,
            0.0, 0.0
        },
        new double[4] { 1.0, -0.5, 0.0, 0.0 },
        new double[12]
        {
            1.0, -controlOffset, 0.0, 0.0, 1.0, 0.0, 0.0, controlOffset, 1.0, 0.0,
            0.0, 0.5
        }
    };

    /// <summary>
    /// Same encoding for the right side. It starts on the top edge, curves around the top-right
    /// corner, runs down and ends on the bottom edge after the bottom-right arc.
    /// </summary>
    private static readonly double[][] topRightSegments = new double[4][]
    {
        new double[4] { 1.0, -0.5, 0.0, 0.0 },
        new double[12]
        {
            1.0, -controlOffset, 0.0, 0.0, 1.0, 0.0, 0.0, controlOffset, 1.0, 0.0,
            0.0, 0.5
        },
        new double[4] { 1.0, 0.0, 1.0, -0.5 },
        new double[12]
        {
            1.0, 0.0, 1.0, -controlOffset, 1.0, -controlOffset, 1.0, 0.0, 1.0, -0.5,
            1.0, 0.0
        }
    };

    /// <summary>
    /// Bottom side, right to left. It curves around the bottom-right corner, lines along the bottom
    /// and ends on the left edge after the bottom-left arc.
    /// </summary>
    private static readonly double[][] bottomRightSegments = new double[4][]
    {
        new double[4] { 1.0, 0.0, 1.0, -0.5 },
        new double[12]
        {
            1.0, 0.0, 1.0, -controlOffset, 1.0, -controlOffset, 1.0, 0.0, 1.0, -0.5,
            1.0, 0.0
        },
        new double[4] { 0.0, 0.5, 1.0, 0.0 },
        new double[12]
        {
            0.0, controlOffset, 1.0, 0.0, 0.0, 0.0, 1.0, -controlOffset, 0.0, 0.0,
            1.0, -0.5
        }
    };

    /// <summary>
    /// Left side, bottom to top. It ends at (X + 0.5*radiusX, Y) on the top edge after the top-left
    /// arc.
    /// </summary>
    private static readonly double[][] bottomLeftSegments = new double[4][]
    {
        new double[4] { 0.0, 0.5, 1.0, 0.0 },
        new double[12]
        {
            0.0, controlOffset, 1.0, 0.0, 0.0, 0.0, 1.0, -controlOffset, 0.0, 0.0,
            1.0, -0.5
        },
        new double[4] { 0.0, 0.0, 0.0, 0.5 },
        new double[12]
        {
            0.0, 0.0, 0.0, controlOffset, 0.0, controlOffset, 0.0, 0.0, 0.0, 0.5,
            0.0, 0.0
        }
    };

    /// <summary>
    /// startRadius sizes the first corner (segments 0 and 1) and endRadius sizes the second
    /// (segments 2 and 3).
    /// </summary>
    internal ShapePath2 BuildTopLeftArc(RectangleF bounds, PointF startRadius, PointF endRadius)
    {
        return BuildArc(topLeftSegments, bounds, startRadius, endRadius);
    }

    internal ShapePath2 BuildTopRightArc(RectangleF bounds, PointF startRadius, PointF endRadius)
    {
        return BuildArc(topRightSegments, bounds, startRadius, endRadius);
    }

    internal ShapePath2 BuildBottomRightArc(RectangleF bounds, PointF startRadius, PointF endRadius)
    {
        return BuildArc(bottomRightSegments, bounds, startRadius, endRadius);
    }

    internal ShapePath2 BuildBottomLeftArc(RectangleF bounds, PointF startRadius, PointF endRadius)
    {
        return BuildArc(bottomLeftSegments, bounds, startRadius, endRadius);
    }

    /// <summary>
    /// Processes the table in order and keeps the pen position in current, so each line or curve
    /// starts where the previous segment ended. Example with bounds (0,0,100,50) and startRadius
    /// (20,20) in the top table: the pen moves to (0,10), then the curve runs through controls
    /// (0,4.48) and (4.48,0) to (10,0).
    /// </summary>
    private ShapePath2 BuildArc(double[][] segments, RectangleF bounds, PointF startRadius, PointF endRadius)
    {
        PointF current = PointF.Empty;
        ShapePath2 path = new ShapePath2();
        int segmentIndex = 0;
        while (true)
        {
            if (segmentIndex <= segments.Length)
            {
                float[] points = new float[6];
                // Ends once every table entry has been used, so each segment is emitted exactly
                // once, in table order.
                if (segmentIndex == segments.Length)
                {
                    break;
                }

                int pointIndex = 0;
                double[] factors = segments[segmentIndex];
                // Each radius component is capped at the bounds' width or height. Because an arc
                // spans half the radius, a corner never exceeds half the side. For example, radius
                // 300 on a 100-wide box gives a 50-unit arc.
                float radiusX = Math.Min(bounds.Width, (segmentIndex > 1) ? endRadius.X : startRadius.X);
                float radiusY = Math.Min(bounds.Height, (segmentIndex > 1) ? endRadius.Y : startRadius.Y);
                int factorIndex = 0;
                while (factorIndex < factors.Length)
                {
                    // Every four factors produce one x,y pair. A 12-factor row fills all six
                    // slots: two control points, then the end point.
                    points[pointIndex++] = (float)((double)bounds.X + factors[factorIndex] * (double)bounds.Width + factors[factorIndex + 1] * (double)radiusX);
                    points[pointIndex++] = (float)((double)bounds.Y + factors[factorIndex + 2] * (double)bounds.Height + factors[factorIndex + 3] * (double)radiusY);
                    factorIndex += 4;
                }

                switch (segmentKinds[segmentIndex])
                {
                    case 0:
                        // A move only sets the pen. Without segment 0 the first curve would start
                        // at PointF.Empty.
                        current = new PointF(points[0], points[1]);
                        break;
                    case 1:
                        {
                            PointF pointF = new PointF(points[0], points[1]);
                            path.AddLine(current, pointF);
                            current = pointF;
                            break;
                        }
                    case 3:
                        {
                            // The end point of a curve is the third point. It becomes current so
                            // that the following line starts exactly at the arc's end.
                            PointF pointF = new PointF(points[4], points[5]);
                            IDrawable2 segment = new BezierSegment2(current, new PointF(points[0], points[1]), new PointF(points[2], points[3]), pointF);
                            current = pointF;
                            path.ahqk(segment);
                            break;
                        }
                }

                segmentIndex++;
                continue;
            }

            return path;
        }

        return path;
    }
}
