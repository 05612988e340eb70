/*
 * Builds a vector path as a node whose children are point lists (PointPath) and cubic curve shapes
 * (PathShape3), with a flag for whether the path is closed. The static factories create a path,
 * set the flag and add one child through the matching Add method. Visitors and renderers get Dwp
 * enter and leave calls around the base traversal of the children. ApplyTransform, Clone and
 * FlattenToPolyline walk the children by index and rely on each child being an IErrorHandler, an
 * ICloneableShape or a PointPath respectively.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Path built from point paths and curves
/// </summary>
[Serializable]
internal sealed class ClosedPath : CompositeNode4
{
    /// <summary>
    /// Whether the path is closed
    /// </summary>
    private bool closed;

    public bool IsClosed()
    {
        return closed;
    }

    public void SetClosed(bool value)
    {
        closed = value;
    }

    public override void Accept(NodeVisitor8 visitor)
    {
        visitor.EnterDwp(this);
        base.Accept(visitor);
        visitor.LeaveDwp(this);
    }

    public override void Accept(ElementRenderer4 renderer)
    {
        renderer.EnterDwp(this);
        base.Accept(renderer);
        renderer.LeaveDwp(this);
    }

    public static ClosedPath FromPoints(PointF[] points, bool isClosed)
    {
        ClosedPath path = new ClosedPath();
        path.SetClosed(isClosed);
        path.AddPointArray(points);
        return path;
    }

    public static ClosedPath FromLine(PointF start, PointF end)
    {
        ClosedPath path = new ClosedPath();
        path.AddLine(start, end);
        return path;
    }

    public static ClosedPath FromRectangle(RectangleF rectangle)
    {
        ClosedPath path = new ClosedPath();
        path.SetClosed(true);
        path.AddRectangle(rectangle);
        return path;
    }

    /// <summary>
    /// Reads the points as chained curve control points through AddBeziers, not as straight
    /// segments, and marks the path open.
    /// </summary>
    public static ClosedPath FromPolyline(PointF[] points)
    {
        ClosedPath path = new ClosedPath();
        path.SetClosed(false);
        path.AddBeziers(points);
        return path;
    }

    public void AddPointArray(PointF[] points)
    {
        PointPath pointPath = new PointPath(points);
        AddChild(pointPath);
    }

    public void AddLine(PointF start, PointF end)
    {
        PointPath pointPath = new PointPath();
        pointPath.GetPoints().Add(start);
        pointPath.GetPoints().Add(end);
        AddChild(pointPath);
    }

    /// <summary>
    /// Corners go top-left, top-right, bottom-right, bottom-left, and the first corner is not
    /// repeated at the end.
    /// </summary>
    public void AddRectangle(RectangleF rectangle)
    {
        PointPath pointPath = new PointPath();
        pointPath.GetPoints().Add(new PointF(rectangle.Left, rectangle.Top));
        pointPath.GetPoints().Add(new PointF(rectangle.Right, rectangle.Top));
        pointPath.GetPoints().Add(new PointF(rectangle.Right, rectangle.Bottom));
        pointPath.GetPoints().Add(new PointF(rectangle.Left, rectangle.Bottom));
        AddChild(pointPath);
    }

    public void AddBeziers(PointF[] points)
    {
        // Consecutive curves share an end point, so the index steps by three: seven points give
        // curves 0-3 and 3-6, fewer than four points give none, and any points after the last full
        // group are ignored.
        for (int count = points.Length, i = 0; i < count - 3; i += 3)
        {
            AddChild(new PathShape3(points[i], points[i + 1], points[i + 2], points[i + 3]));
        }
    }

    public void AddSegments(ArcPathBuilder arc)
    {
        foreach (CubicBezier curve in arc.ToBezierSegments())
        {
            PathShape3 shape = new PathShape3(curve);
            AddChild(shape);
        }
    }

    public void AddSegments(ArcPathBuilder arc, float span)
    {
        foreach (CubicBezier curve in arc.ToBezierSegmentsBySpan(span))
        {
            PathShape3 shape = new PathShape3(curve);
            AddChild(shape);
        }
    }

    /// <summary>
    /// Transforms the children in place; a child that does not implement IErrorHandler makes the
    /// cast throw InvalidCastException.
    /// </summary>
    public void ApplyTransform(TransformMatrix4 matrix)
    {
        for (int i = 0; i < GetChildCount(); i++)
        {
            ((IErrorHandler)this[i]).ApplyTransform(matrix);
        }
    }

    public ClosedPath Clone()
    {
        ClosedPath clone = new ClosedPath();
        clone.closed = closed;
        for (int i = 0; i < GetChildCount(); i++)
        {
            ICloneableShape shape = (ICloneableShape)this[i];
            clone.AddChild(shape.DeepCopy());
        }
        return clone;
    }

    /// <summary>
    /// Joins all point paths into one, dropping repeated points
    /// </summary>
    /// <param name="digits">Digits used to compare points</param>
    /// <returns>False if a child is not a point path</returns>
    public bool FlattenToPolyline(int digits)
    {
        // Starts false, so a path with no children also returns false; the path is changed only
        // once every child has proved to be a PointPath.
        bool allPointPaths = false;
        for (int i = 0; i < GetChildCount(); i++)
        {
            if (this[i] is PointPath)
            {
                allPointPaths = true;
            }
            else
            {
                allPointPaths = false;
                break;
            }
        }
        if (!allPointPaths)
        {
            return false;
        }
        List<PointF> points = new List<PointF>();
        PointF last = PointF.Empty;
        for (int i = 0; i < GetChildCount(); i++)
        {
            foreach (PointF point in (this[i] as PointPath).GetPoints())
            {
                // Points are compared with the last kept point, so repeats across child boundaries
                // are dropped too; with digits 2, after (1, 1) the point (1.003, 0.998) rounds to
                // a zero difference and is skipped, while (1.01, 1) is kept.
                if (points.Count > 0)
                {
                    float dx = (float)Math.Round((double)(point.X - last.X), digits);
                    float dy = (float)Math.Round((double)(point.Y - last.Y), digits);
                    if (dx.Equals(0f) && dy.Equals(0f))
                    {
                        continue;
                    }
                }
                points.Add(point);
                last = point;
            }
        }
        // Only the children are replaced; the closed flag keeps its value.
        ClearChildren();
        AddChild(new PointPath(points));
        return true;
    }
}
