/*
 * Turns a closed polygon of points into drawing operators for a scalloped border made of circular
 * arcs. The points are first clamped into the bounds, shrunk by the radius plus the inset, and put
 * into counter-clockwise order. They are then resampled into evenly spaced vertices. Each vertex
 * gets a circle of the configured radius, and the arc between the intersections with its two
 * neighbours' circles is emitted as cubic Bézier curves. An optional filled path of these arcs
 * comes first, then one stroked subpath per vertex whose arc runs slightly past the neighbour's
 * intersection.
 */
using System;
using System.Collections.Generic;

using DraneZo;
using DraneZo.Operators;

using Operator = DraneZo.Operator;

internal sealed class BorderRenderer2
{
    /// <summary>
    /// One resampled vertex. The value stored through SetRadius is passed to AddArcs as the arc's
    /// end angle, not as a length. Angle holds the arc's start angle.
    /// </summary>
    private sealed class BorderVertex
    {
        private Point position;

        private double angle;

        private double radius;

        internal Point GetPosition() {return position;}

        internal void SetPosition(Point value) {position = value;}

        internal double GetAngle() {return angle;}

        internal void SetAngle(double value) {angle = value;}

        internal double GetRadius() {return radius;}

        internal void SetRadius(double value) {radius = value;}
    }
    /// <summary>
    /// The constructor sets inset 1, radius 9, smoothness 0.8 and outer offset 0.4. Fill and stroke
    /// colours stay null until set, and a null colour suppresses the matching colour operator.
    /// </summary>
    internal sealed class BorderOptions
    {
        private double radius;

        private double smoothness;

        private double outerOffset;

        private Color fillColor;

        private Color strokeColor;

        private double inset;

        internal BorderOptions() {
            SetInset(1);
            SetRadius(9);
            SetSmoothness(0.8);
            SetOuterOffset(0.4);
        }

        internal double GetRadius() {return radius;}

        internal void SetRadius(double value) {radius = value;}

        internal double GetSmoothness() {return smoothness;}

        internal void SetSmoothness(double value) {smoothness = value;}

        internal double GetOuterOffset() {return outerOffset;}

        internal void SetOuterOffset(double value) {outerOffset = value;}

        internal Color GetFillColor() {return fillColor;}

        internal void SetFillColor(Color value) {fillColor = value;}

        internal Color GetStrokeColor() {return strokeColor;}

        internal void SetStrokeColor(Color value) {strokeColor = value;}

        internal double GetInset() {return inset;}

        internal void SetInset(double value) {inset = value;}
    }
    /// <summary>
    /// Returns an empty list when the margin leaves no room inside the bounds. The caller's Point
    /// objects are moved by the clamp even though the array itself may be replaced by a reversed
    /// copy.
    /// </summary>
    internal static List<Operator> BuildBorderOperators(Point[] points, Rectangle bounds, BorderRenderer2.BorderOptions options) {
        // Example: bounds from 0 to 100 with radius 9 and inset 1 give a margin of 10, so every
        // coordinate ends up between 10 and 90. Bounds narrower than 20 produce no operators.
        if (!ClampToBounds(points, bounds, options.GetRadius() + options.GetInset()))
        {
            return new List<Operator>();
        }

        // The winding is normalised because ComputeArcAngles always takes its angles on the same
        // side of each vertex-to-vertex direction, so reversing the order would flip which side
        // the arcs bulge to.
        if (IsClockwise(points))
        {
            points = Reverse(points);
        }

        List<BorderVertex> vertices = BuildVertices(points, options);
        List<Operator> operators = new List<Operator>();
        if (options.GetFillColor() != null)
        {
            // The fill path starts on the first vertex's circle at its start angle, and each
            // AddArcs call continues from the end of the previous arc to form a single closed
            // subpath.
            operators.Add(new MoveTo(vertices[0].GetPosition().X + options.GetRadius() * Math.Cos(vertices[0].GetAngle()), vertices[0].GetPosition().Y + options.GetRadius() * Math.Sin(vertices[0].GetAngle())));
            for (int index = 0; index < vertices.Count; index++)
            {
                AddArcs(operators, vertices[index].GetPosition().X, vertices[index].GetPosition().Y, options.GetRadius(), vertices[index].GetAngle(), vertices[index].GetRadius());
            }

            operators.Add(new ClosePath());
            operators.Add(new SetRGBColor(options.GetFillColor().ToRgb()));
            operators.Add(new Fill());
        }

        // Each vertex becomes its own subpath for stroking. Its end angle is pushed on by the
        // outer offset in radians, 0.4 by default, so neighbouring arcs overlap slightly.
        foreach (BorderVertex vertex in vertices)
        {
            double offset = options.GetOuterOffset();
            operators.Add(new MoveTo(vertex.GetPosition().X + options.GetRadius() * Math.Cos(vertex.GetAngle()), vertex.GetPosition().Y + options.GetRadius() * Math.Sin(vertex.GetAngle())));
            AddArcs(operators, vertex.GetPosition().X, vertex.GetPosition().Y, options.GetRadius(), vertex.GetAngle(), vertex.GetRadius() + offset);
        }

        // Without a stroke colour, Stroke uses whatever colour is current, which is the fill
        // colour when a fill was emitted above.
        if (options.GetStrokeColor() != null)
        {
            operators.Add(new SetRGBColor(options.GetStrokeColor().ToRgb()));
        }

        operators.Add(new Stroke());
        return operators;
    }

    /// <summary>
    /// Returns false when the margin exceeds half the width or half the height. Otherwise it pulls
    /// each X and Y that lies outside the allowed range onto the nearest edge of that range,
    /// writing into the caller's Point objects.
    /// </summary>
    private static bool ClampToBounds(Point[] points, Rectangle bounds, double margin) {
        double minX = bounds.LowerLeftX + margin;
        double maxX = bounds.UpperRightX - margin;
        if (minX > maxX)
        {
            return false;
        }

        double minY = bounds.LowerLeftY + margin;
        double maxY = bounds.UpperRightY - margin;
        if (minY > maxY)
        {
            return false;
        }

        foreach (Point point in points) {
            if (point.X < minX) {
                point.X = minX;
            } else if (point.X > maxX) {
                point.X = maxX;
            }

            if (point.Y < minY) {
                point.Y = minY;
            } else if (point.Y > maxY) {
                point.Y = maxY;
            }
        }

        return true;
    }

    /// <summary>
    /// Builds a new array in reverse order and leaves the input array's order untouched. Both
    /// arrays share the same Point objects.
    /// </summary>
    private static Point[] Reverse(Point[] points) {
        int count = points.Length;
        Point[] result = new Point[count];
        for (int index = 0; index < count; index++) {
            result[index] = points[count - 1 - index];
        }

        return result;
    }

    /// <summary>
    /// Appends Bézier curves along a circle, counter-clockwise from startAngle to endAngle. It
    /// assumes the current point already lies at the start of the arc.
    /// </summary>
    private static void AddArcs(List<Operator> operators, double centerX, double centerY, double radius, double startAngle, double endAngle) {
        // Adds full turns until the end is not below the start. Example: start 5 and end 1 become
        // start 5 and end 7.28, a sweep of 2.28 radians.
        for (; endAngle < startAngle; endAngle += 2 * Math.PI)
            ;
        // Sweeps under 0.001 radians emit nothing, so a vertex whose start and end angles nearly
        // coincide contributes no curve.
        if (endAngle - startAngle < 0.001)
            return;
        // Each curve covers at most a quarter turn. Example: a sweep of 3 radians gives ceil(3 /
        // 1.5708) = 2 segments of 1.5 radians each.
        int segments = Math.Max(1, (int)Math.Ceiling((endAngle - startAngle) / (Math.PI / 2)));
        double step = (endAngle - startAngle) / segments;
        for (int index = 0; index < segments; index++)
        {
            double from = startAngle + index * step;
            double to = startAngle + (index + 1) * step;
            // 4/3·tan(step/4) is the usual control-point distance, as a fraction of the radius,
            // for approximating a circular arc of angle step with one cubic Bézier.
            double factor = 4.0 * Math.Tan(step / 4.0) / 3.0;
            double endX, endY;
            double startX = centerX + radius * Math.Cos(from);
            double startY = centerY + radius * Math.Sin(from);
            endX = centerX + radius * Math.Cos(to);
            endY = centerY + radius * Math.Sin(to);
            // Both control points lie on the tangent lines at the segment's endpoints: forward
            // along the tangent from the start and backward along it from the end.
            operators.Add(new CurveTo(startX - factor * radius * Math.Sin(from), startY + factor * radius * Math.Cos(from), endX + factor * radius * Math.Sin(to), endY - factor * radius * Math.Cos(to), endX, endY));
        }
    }

    /// <summary>
    /// Spacing is 2·radius·smoothness, which is 14.4 with the defaults. Each edge from the previous
    /// point to the current one is split into round(length / spacing) equal steps, with at least
    /// one step.
    /// </summary>
    private static List<BorderVertex> BuildVertices(Point[] points, BorderRenderer2.BorderOptions options) {
        List<BorderVertex> vertices = new List<BorderVertex>();
        double spacing = 2 * options.GetRadius() * options.GetSmoothness();
        for (int index = 0; index < points.Length; index++)
        {
            Point previous = points[index == 0 ? points.Length - 1 : (index - 1)];
            Point current = points[index];
            double directionX = current.X - previous.X;
            double directionY = current.Y - previous.Y;
            double length = Math.Sqrt(directionX * directionX + directionY * directionY);
            directionX /= length;
            directionY /= length;
            // Example: an edge of length 50 gives 50 / 14.4 + 0.5 = 3.97, so 3 steps of 16.67.
            // Vertices are placed at offsets 0, 16.67 and 33.33, and the edge's far end is left
            // for the next edge to start from.
            int count = (int)(length / spacing + 0.5);
            count = Math.Max(1, count);
            double step = length / count;
            // The 0.1·step tolerance stops rounding drift from adding a vertex almost on top of
            // the edge's end point. A zero-length edge, from a repeated point, adds no vertices.
            for (double offset = 0; offset + 0.1 * step < length; offset += step) {
                BorderVertex vertex = new BorderVertex();
                vertex.SetPosition(new Point(previous.X + offset * directionX, previous.Y + offset * directionY));
                vertices.Add(vertex);
            }
        }

        // The second pass pairs each vertex with the one before it, wrapping the first to the
        // last. The pair's intersection angles become the previous vertex's end angle and the
        // current vertex's start angle, so each vertex receives both angles.
        for (int index = 0; index < vertices.Count; index++)
        {
            BorderVertex previous = vertices[index == 0 ? vertices.Count - 1 : index - 1];
            BorderVertex current = vertices[index];
            double[] angles = ComputeArcAngles(previous.GetPosition(), current.GetPosition(), options.GetRadius());
            previous.SetRadius(angles[0]);
            current.SetAngle(angles[1]);
        }

        return vertices;
    }

    /// <summary>
    /// Two circles of equal radius centred on from and to meet where the angle from the line
    /// between the centres is acos(d / 2r). Centres more than 2r apart are clamped to a half angle
    /// of 0, where the circles only touch on that line. Example: d = 9, r = 9 and direction 0 give
    /// a half angle of π/3, so the angles are −π/3 on from and 4π/3 on to, and both land on (4.5,
    /// −7.79) relative to from.
    /// </summary>
    private static double[] ComputeArcAngles(Point from, Point to, double radius) {
        double deltaX = to.X - from.X;
        double deltaY = to.Y - from.Y;
        double halfAngle;
        double distance = Math.Sqrt(deltaX * deltaX + deltaY * deltaY);
        double ratio = 0.5 * distance / radius;
        ratio = Math.Max(-1, Math.Min(1, ratio));
        double direction = Math.Atan2(deltaY, deltaX);
        halfAngle = Math.Acos(ratio);
        return new double[]{direction - halfAngle, Math.PI + direction + halfAngle};
    }

    /// <summary>
    /// Shoelace-style sum of (x2 − x1)·(y2 + y1) over every edge, with a positive sum meaning
    /// clockwise when y grows upward. Example: the square (0,0), (1,0), (1,1), (0,1) sums to −2, so
    /// it is not treated as clockwise.
    /// </summary>
    private static bool IsClockwise(Point[] points) {
        double sum = 0;
        for (int index = 0; index < points.Length; index++)
        {
            Point current = points[index];
            Point next = points[(index + 1) % points.Length];
            sum += (next.X - current.X) * (next.Y + current.Y);
        }

        return sum > 0;
    }
}
