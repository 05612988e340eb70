/*
 * Converts a list of SymbolGroup commands, each a one-letter symbol with numeric operands, into
 * calls on a ShapeGeometry5 that open subpaths, add corners, Bezier segments and elliptical arcs,
 * and close shapes. Build walks the groups in order; GetPoints pairs each group's operands into
 * points, and the angle, sweep and rectangle helpers derive arc parameters. Pen state is shared
 * across groups: CurrentPoint is where the next segment starts, StartPoint is where a subpath
 * began, and PathStarted with the fill and stroke flags decides what EnsurePathStarted passes to
 * the geometry when a subpath opens. Build returns false only when an M group yields no points.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class PathRenderer
{
    private ShapeGeometry5 geometry;
    private List<SymbolGroup> symbols;

    internal bool PathStarted;

    internal PointF StartPoint = PointF.Empty;

    internal PointF CurrentPoint = PointF.Empty;

    /// <summary>
    /// The fill and stroke flags are read only when a subpath opens, so S or F affect the next
    /// subpath that starts, and Z or N turn both back on.
    /// </summary>
    internal bool FillEnabled = true;

    internal bool StrokeEnabled = true;

    public PathRenderer(ShapeGeometry5 geometry, List<SymbolGroup> symbols)
    {
        this.symbols = symbols;
        this.geometry = geometry;
    }

    internal bool Build()
    {
        // The initial '0' matches no symbol, so the first group is never treated as following an
        // M.
        char previousSymbol = '0';
        for (int index = 0; index < symbols.Count; index++)
        {
            SymbolGroup group = symbols[index];
            PointF[] points = GetPoints(group);
            char symbol = group.Symbol;
            if (index < symbols.Count - 1)
            {
                // When the next group is G, points of this group lying right of CurrentPoint move
                // left by that group's horizontal radius, but only if its start angle, brought
                // into 0 to 360, is exactly 270; CurrentPoint here is still the pen position from
                // before this group.
                SymbolGroup next = symbols[index + 1];
                if (next.Symbol == 'G')
                {
                    PointF[] nextPoints = GetPoints(next);
                    for (int i = 0; i < points.Length; i++)
                    {
                        float angle = nextPoints[1].X;
                        if (angle < 0f)
                        {
                            angle += 360f;
                        }
                        if (angle != 0f && angle != 90f && angle != 180f && angle == 270f && points[i].X > CurrentPoint.X)
                        {
                            points[i].X -= nextPoints[0].X;
                        }
                    }
                }
            }
            switch (symbol)
            {
                case 'S':
                    {
                        StrokeEnabled = false;
                        break;
                    }
                case 'F':
                    {
                        FillEnabled = false;
                        break;
                    }
                case 'M':
                    {
                        // M has a group size of 1, so it only gets no points when it has fewer
                        // than two operands, and then the whole build stops with false.
                        if (points.Length == 0)
                        {
                            return false;
                        }
                        // The first point becomes the subpath start and the rest are added as
                        // corners; if a subpath is already open, EnsurePathStarted adds nothing
                        // and StartPoint is simply overwritten.
                        StartPoint = points[0];
                        EnsurePathStarted();
                        for (int i = 1; i < points.Length; i++)
                        {
                            geometry.AddCorner(points[i]);
                        }
                        CurrentPoint = points[points.Length - 1];
                        break;
                    }
                case 'L':
                    {
                        EnsurePathStarted();
                        foreach (PointF point in points)
                        {
                            geometry.AddCorner(point);
                            CurrentPoint = point;
                        }
                        break;
                    }
                case 'C':
                    {
                        EnsurePathStarted();
                        // Points come as two control points and an end point; GetPoints has
                        // already emptied any group whose point count is not a multiple of three,
                        // in which case no segment is added.
                        for (int i = 0; i + 2 < points.Length; i += 3)
                        {
                            geometry.AddBezierSegment(points[i], points[i + 1], points[i + 2]);
                            CurrentPoint = points[i + 2];
                        }
                        break;
                    }
                case 'T':
                case 'U':
                    {
                        bool lineToStart = symbol == 'T';
                        EnsurePathStarted();
                        // Each triple is center, radii and (start, end) angles in degrees. Each
                        // triple uses its own center.
                        for (int i = 0; i + 2 < points.Length; i += 3)
                        {
                            PointF center = points[i];
                            PointF radii = points[i + 1];
                            PointF angles = points[i + 2];
                            // The arc starts on the ellipse at the start angle, e.g. center (0,0),
                            // radii (10,5) and start 90 give an offset and start of about (0,5).
                            // GetSweepDegrees without clockwise never returns a negative sweep, so
                            // start 300 and end 60 give 360 - 240 = 120 degrees. T draws a line to
                            // the arc start first, while U does not.
                            double startRadians = angles.X * Math.PI / 180.0;
                            SizeF offset = new SizeF(radii.X * (float)Math.Cos(startRadians), radii.Y * (float)Math.Sin(startRadians));
                            PointF start = new PointF(center.X + offset.Width, center.Y + offset.Height);
                            float sweep = GetSweepDegrees(angles.X, angles.Y, false);
                            if (lineToStart)
                            {
                                geometry.AddCorner(start);
                            }
                            geometry.AddArcSegment(start, center, offset, angles.X, sweep);
                            CurrentPoint = center;
                        }
                        break;
                    }
                case 'A':
                case 'B':
                case 'V':
                case 'W':
                    {
                        bool lineToStart = symbol == 'A' || symbol == 'W';
                        bool clockwise = symbol == 'V' || symbol == 'W';
                        EnsurePathStarted();
                        // Each group of four points is two bounding corners, a start reference
                        // point and an end reference point. Each iteration reads its own group's
                        // points.
                        for (int i = 0; i + 3 < points.Length; i += 4)
                        {
                            PointF corner1 = points[i];
                            PointF corner2 = points[i + 1];
                            PointF startReference = points[i + 2];
                            PointF endReference = points[i + 3];
                            RectangleF bounds = GetRectangle(corner1, corner2);
                            // The two corners are normalized into a rectangle whose half-sizes are
                            // the radii and whose middle is the center. A and W draw a line to the
                            // arc start first, and V and W take the clockwise sweep, which is
                            // never positive.
                            float radiusX = bounds.Width / 2f;
                            float radiusY = bounds.Height / 2f;
                            PointF center = new PointF(bounds.Left + radiusX, bounds.Top + radiusY);
                            // GetAngle measures each reference direction with the y axis flipped,
                            // and the start point undoes that flip through sin(2π - angle): with
                            // center (0,0), radii (10,5) and a start reference at (0,3), GetAngle
                            // gives 3π/2 and the start point is (0,5), on the ellipse in the
                            // reference's direction.
                            float startAngle = GetAngle(new PointF(startReference.X - center.X, startReference.Y - center.Y));
                            float endAngle = GetAngle(new PointF(endReference.X - center.X, endReference.Y - center.Y));
                            float sweepAngle = GetSweepRadians(startAngle, endAngle, clockwise);
                            PointF start = new PointF(center.X + radiusX * (float)Math.Cos(startAngle), center.Y + radiusY * (float)Math.Sin(Math.PI * 2.0 - (double)startAngle));
                            if (lineToStart)
                            {
                                geometry.AddCorner(start);
                            }
                            // Both angles go through AngleConverter.ToDegrees and are negated
                            // before AddArcSegment, which receives the first corner, the end
                            // reference and the bounding size; CurrentPoint then becomes the end
                            // reference itself.
                            startAngle = -(float)AngleConverter.ToDegrees(startAngle);
                            sweepAngle = -(float)AngleConverter.ToDegrees(sweepAngle);
                            geometry.AddArcSegment(corner1, endReference, bounds.Size, startAngle, sweepAngle);
                            CurrentPoint = endReference;
                        }
                        break;
                    }
                case 'X':
                    {
                        // X draws a chain of quarter-ellipse arcs whose first arc leaves
                        // vertically and which then alternate between vertical and horizontal.
                        // Each arc's box is 2|dx| by 2|dy|, and the origin moves from CurrentPoint
                        // to the box corner that puts CurrentPoint at the start angle.
                        bool vertical = true;
                        EnsurePathStarted();
                        foreach (PointF point in points)
                        {
                            float dx = point.X - CurrentPoint.X;
                            float dy = point.Y - CurrentPoint.Y;
                            // Example: CurrentPoint (0,0) and point (10,20) on a vertical step
                            // give start -90, normalized to 270, and sweep 90; the box is 20 by 40
                            // and the origin moves to (-10,0), so the arc runs from the top of the
                            // ellipse at (0,0) to its right side at (10,20).
                            float startAngle = -(vertical ? (dy > 0f ? 90 : 270) : (dx < 0f ? 0 : 180));
                            float sweepAngle = -(vertical ? (dx * dy < 0f ? 90 : -90) : (dx * dy > 0f ? 90 : -90));
                            SizeF size = new SizeF(2f * Math.Abs(dx), 2f * Math.Abs(dy));
                            PointF origin = new PointF(CurrentPoint.X, CurrentPoint.Y);
                            if (startAngle < 0f)
                            {
                                startAngle += 360f;
                            }
                            if (startAngle == 0f)
                            {
                                origin.X -= size.Width;
                                origin.Y -= size.Height / 2f;
                            }
                            else if (startAngle == 90f)
                            {
                                origin.X -= size.Width / 2f;
                                origin.Y -= size.Height;
                            }
                            else if (startAngle == 180f)
                            {
                                origin.Y -= size.Height / 2f;
                            }
                            else if (startAngle == 270f)
                            {
                                origin.X -= size.Width / 2f;
                            }
                            geometry.AddArcSegment(origin, point, size, startAngle, sweepAngle);
                            CurrentPoint = point;
                            vertical = !vertical;
                        }
                        break;
                    }
                case 'Y':
                    {
                        // Y follows the same steps as X with integer angles, but its first arc
                        // starts horizontally.
                        bool vertical = false;
                        EnsurePathStarted();
                        foreach (PointF point in points)
                        {
                            float dx = point.X - CurrentPoint.X;
                            float dy = point.Y - CurrentPoint.Y;
                            int startAngle = -(vertical ? (dy > 0f ? 90 : 270) : (dx < 0f ? 0 : 180));
                            int sweepAngle = -(vertical ? (dx * dy < 0f ? 90 : -90) : (dx * dy > 0f ? 90 : -90));
                            SizeF size = new SizeF(2f * Math.Abs(dx), 2f * Math.Abs(dy));
                            PointF origin = new PointF(CurrentPoint.X, CurrentPoint.Y);
                            if (startAngle < 0)
                            {
                                startAngle += 360;
                            }
                            if (startAngle == 0)
                            {
                                origin.X -= size.Width;
                                origin.Y -= size.Height / 2f;
                            }
                            else if (startAngle == 90)
                            {
                                origin.X -= size.Width / 2f;
                                origin.Y -= size.Height;
                            }
                            else if (startAngle == 180)
                            {
                                origin.Y -= size.Height / 2f;
                            }
                            else if (startAngle == 270)
                            {
                                origin.X -= size.Width / 2f;
                            }
                            geometry.AddArcSegment(origin, point, size, startAngle, sweepAngle);
                            CurrentPoint = point;
                            vertical = !vertical;
                        }
                        break;
                    }
                case 'G':
                    {
                        EnsurePathStarted();
                        // G reads its radii from the first point and its start angle and sweep
                        // from the second, and its arc begins at CurrentPoint.
                        float startAngle = points[1].X;
                        float sweepAngle = points[1].Y;
                        PointF end = new PointF(CurrentPoint.X, CurrentPoint.Y);
                        PointF origin = new PointF(CurrentPoint.X, CurrentPoint.Y);
                        float radiusX = points[0].X;
                        float radiusY = points[0].Y;
                        if (startAngle < 0f)
                        {
                            startAngle += 360f;
                        }
                        // For the four quarter angles the bounding origin is shifted so that
                        // CurrentPoint sits at the start angle, and CurrentPoint is then updated
                        // from the shifted end or origin. For example, from (0,0) with radii (5,3)
                        // and start 180, the origin becomes (0,-3) and CurrentPoint becomes
                        // (5,-3), the top of the ellipse. Any other angle leaves the origin and
                        // end at CurrentPoint.
                        if (startAngle == 0f)
                        {
                            origin.X -= 2f * radiusX;
                            origin.Y -= radiusY;
                            end.X -= 2f * radiusX;
                            end.Y += radiusY;
                            CurrentPoint = end;
                        }
                        else if (startAngle == 90f)
                        {
                            end.Y -= radiusY;
                            origin.X -= radiusX;
                            origin.Y -= 2f * radiusY;
                            CurrentPoint = origin;
                        }
                        else if (startAngle == 180f)
                        {
                            origin.Y -= radiusY;
                            end.X += radiusX;
                            end.Y -= radiusY;
                            CurrentPoint = end;
                        }
                        else if (startAngle == 270f)
                        {
                            end.X += radiusX * 2f;
                            end.Y += radiusY;
                            CurrentPoint = end;
                        }
                        geometry.AddArcSegment(origin, end, new SizeF(radiusX * 2f, radiusY * 2f), startAngle, sweepAngle);
                        // Right after an M, the subpath start follows the arc's new CurrentPoint,
                        // so a later Z returns the pen there.
                        if (previousSymbol == 'M')
                        {
                            StartPoint.X = CurrentPoint.X;
                            StartPoint.Y = CurrentPoint.Y;
                        }
                        break;
                    }
                case 'Z':
                    {
                        // Z also ends the subpath and moves the pen back to StartPoint, so the
                        // next command continues from where the closed subpath began.
                        geometry.CloseShape();
                        StrokeEnabled = true;
                        FillEnabled = true;
                        PathStarted = false;
                        CurrentPoint = StartPoint;
                        break;
                    }
                case 'N':
                    {
                        // N ends the subpath without closing it and leaves CurrentPoint where it
                        // is.
                        StrokeEnabled = true;
                        FillEnabled = true;
                        PathStarted = false;
                        break;
                    }
            }
            previousSymbol = symbol;
        }
        return true;
    }

    private void EnsurePathStarted()
    {
        // Opens a subpath at StartPoint only once until Z or N clears PathStarted, passing the
        // fill and stroke flags current at that moment.
        if (!PathStarted)
        {
            geometry.AddPoint(StartPoint, FillEnabled, StrokeEnabled);
            PathStarted = true;
        }
    }

    private RectangleF Normalize(RectangleF rectangle)
    {
        float left = rectangle.Left;
        float top = rectangle.Top;
        float right = rectangle.Right;
        float bottom = rectangle.Bottom;
        // Flips negative extents so X and Y are the minimum edges: a width of -6 from X 10 becomes
        // a width of 6 at X 4.
        if (right < left)
        {
            rectangle.Width = Math.Abs(rectangle.Width);
            rectangle.X = right;
        }
        if (bottom < top)
        {
            rectangle.Height = Math.Abs(rectangle.Height);
            rectangle.Y = bottom;
        }
        return rectangle;
    }

    private PointF[] GetPoints(SymbolGroup group)
    {
        List<PointF> result = new List<PointF>();
        List<Operand> operands = group.Items;
        int count = operands.Count;
        // Operands are paired into (x, y) points, and an odd final operand is dropped.
        for (int index = 0; index < count - 1; index += 2)
        {
            PointF item = default(PointF);
            item.X = GetValue(operands[index], Axis2.X);
            item.Y = GetValue(operands[index + 1], Axis2.Y);
            result.Add(item);
        }
        char symbol = group.Symbol;
        // Points per segment: Q takes 2; C, T and U take 3; A, B, V and W take 4; all others take
        // 1. A count that does not divide evenly returns an empty array, so a C with 8 operands
        // gives 4 points and draws nothing.
        int groupSize = 1;
        switch (symbol)
        {
            case 'Q':
                {
                    groupSize = 2;
                    break;
                }
            default:
                {
                    if (symbol == 'A' || symbol == 'B' || symbol == 'W' || symbol == 'V')
                    {
                        groupSize = 4;
                    }
                    break;
                }
            case 'C':
            case 'T':
            case 'U':
                {
                    groupSize = 3;
                    break;
                }
        }
        if (result.Count % groupSize != 0)
        {
            return new PointF[0];
        }
        return ShapeGeometry5.ToArray(result);
    }

    private float GetValue(Operand operand, Axis2 axis)
    {
        float value = operand.abnl();
        // A ConstantOperand whose bcou().byix() is true and whose value is exactly 21600 is
        // replaced by bcou().BottomRow on the X axis or bcou().RightColumn on the Y axis.
        if (operand is ConstantOperand && operand.bcou().byix() && value == 21600f)
        {
            value = ((axis == Axis2.X) ? operand.bcou().BottomRow : operand.bcou().RightColumn);
        }
        return value;
    }

    private float GetSweepRadians(float startAngle, float endAngle, bool clockwise)
    {
        // Without clockwise the sweep is never negative and wraps past 2π when start exceeds end.
        // With clockwise it is never positive, so a larger end is reached the other way round: 0.5
        // to 1.5 gives about -5.28.
        float sweep = endAngle - startAngle;
        if (clockwise)
        {
            if (endAngle > startAngle)
            {
                sweep = endAngle - startAngle - (float)(Math.PI * 2.0);
            }
        }
        else if (startAngle > endAngle)
        {
            sweep = (float)(Math.PI * 2.0) - (startAngle - endAngle);
        }
        return sweep;
    }

    private RectangleF GetRectangle(PointF corner1, PointF corner2)
    {
        // The second corner may lie left of or above the first; Normalize turns the resulting
        // negative width or height positive.
        RectangleF result = new RectangleF(corner1, new SizeF(corner2.X - corner1.X, corner2.Y - corner1.Y));
        result = Normalize(result);
        return result;
    }

    private float GetAngle(PointF vector)
    {
        // Atan2 is brought into [0, 2π) and then reflected as 2π minus it, so the result lies in
        // (0, 2π]: (1,0) gives 2π and (0,1) gives 3π/2.
        double angle = Math.Atan2(vector.Y, vector.X);
        if (angle < 0.0)
        {
            angle = Math.PI * 2.0 + angle;
        }
        return (float)(Math.PI * 2.0 - angle);
    }

    private float GetSweepDegrees(float startAngle, float endAngle, bool clockwise)
    {
        // This is the degree form of GetSweepRadians: without clockwise, 300 to 60 gives 120, and
        // with clockwise, 30 to 90 gives -300.
        float sweep = endAngle - startAngle;
        if (clockwise)
        {
            if (endAngle > startAngle)
            {
                sweep = endAngle - startAngle - 360f;
            }
        }
        else if (startAngle > endAngle)
        {
            sweep = 360f - (startAngle - endAngle);
        }
        return sweep;
    }
}
