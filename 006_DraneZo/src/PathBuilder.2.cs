/*
 * Wraps a GraphicsPath and tracks two points beside it: the current point, where the next line or
 * curve starts, and the start of the current figure. Most drawing methods change the path and then
 * move the current point. LineTo and BezierTo therefore need an earlier call that sets a point,
 * such as StartFigureAt. CloseFigure can send the current point back to the figure start, and
 * Transform maps both points along with the path. The GraphicsPath is not serialized directly:
 * SaveState and the serialization constructor carry it as point and type arrays plus the fill
 * mode.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

[Serializable]
internal sealed class PathBuilder
{
    /// <summary>
    /// Excluded from default serialization; SaveState stores its points, types and fill mode
    /// instead.
    /// </summary>
    [NonSerialized]
    private GraphicsPath path;
    /// <summary>
    /// Null until a method sets it; LineTo, BezierTo and GetCurrentPoint read .Value and so require
    /// it to be set.
    /// </summary>
    private PointF? currentPoint;
    /// <summary>
    /// Start of the current figure; CloseFigure(true) moves the current point back here.
    /// </summary>
    private PointF? figureStart;

    public PathBuilder()
    {
        // Starts with no current point, so the first segment must follow StartFigureAt or a method
        // that takes the point from the path.
        path = new GraphicsPath(FillMode.Winding);
    }

    public PathBuilder(FillMode a)
    {
        path = new GraphicsPath(a);
        // Unlike the parameterless constructor, this one sets the current point to the origin, so
        // an immediate LineTo draws from (0, 0).
        currentPoint = new PointF?(default(PointF));
    }

    public PathBuilder(SerializationInfo a, StreamingContext b)
    {
        // Reads the same four keys that SaveState writes.
        currentPoint = (PointF?)a.GetValue(StringTable5.Lookup(-845028744), typeof(PointF));
        PointF[] c = (PointF[])a.GetValue(StringTable5.Lookup(-845028846), typeof(PointF[]));
        byte[] d = (byte[])a.GetValue(StringTable5.Lookup(-845028831), typeof(byte[]));
        FillMode e = (FillMode)a.GetValue(StringTable5.Lookup(-845028815), typeof(FillMode));
        // Points and types are both needed to rebuild the path, because GraphicsPath takes one
        // type byte per point.
        if (c != null && d != null)
        {
            path = new GraphicsPath(c, d, e);
        }
    }

    public void StartFigureAt(float a, float b)
    {
        currentPoint = new PointF?(new PointF(a, b));
        // Opening a new figure keeps the next segment from joining the previous figure; the same
        // point becomes the figure start.
        path.StartFigure();
        figureStart = currentPoint;
    }

    public void BezierTo(float a, float b, float c, float d, float e, float f)
    {
        GraphicsPath h = path;
        // The curve starts at the current point, and its end point (e, f) becomes the new current
        // point.
        PointF g = this.currentPoint.Value;
        h.AddBezier(g.X, g.Y, a, b, c, d, e, f);
        currentPoint = new PointF?(new PointF(e, f));
    }

    public void LineTo(PointF a)
    {
        path.AddLine(currentPoint.Value, a);
        currentPoint = new PointF?(a);
    }

    public void ArcTo(RectangleF a, float b, float c)
    {
        PathBuilder self = this;
        self.path.AddArc(a, b, c);
        // An arc's end depends on its sweep, so the current point is read back from the path
        // rather than computed.
        self.currentPoint = new PointF?(self.path.GetLastPoint());
    }

    /// <summary>
    /// When b is true and a does not start at the current point, a joining line is added first.
    /// Points are compared after rounding to three decimals, so (1.0001, 2) and (1.0004, 2) count
    /// as equal and get no line. The method reads a's first point, so a needs at least one point.
    /// </summary>
    public void AppendPath(GraphicsPath a, bool b)
    {
        PointF e;
        if (b && currentPoint.HasValue)
        {
            double d = Math.Round(a.PathPoints[0].X, 3);
            e = currentPoint.Value;
            double f = Math.Round(a.PathPoints[0].Y, 3);
            if (d != Math.Round(e.X, 3) || f != Math.Round(e.Y, 3))
            {
                path.AddLine(currentPoint.Value, a.PathPoints[0]);
            }
        }

        path.AddPath(a, b);
        // Only the first appended path sets the figure start; later appends keep it.
        if (!figureStart.HasValue)
        {
            figureStart = new PointF?(a.PathPoints[0]);
        }

        currentPoint = new PointF?(a.GetLastPoint());
    }

    public void AddRectangle(RectangleF a)
    {
        path.AddRectangle(a);
        currentPoint = new PointF?(path.GetLastPoint());
    }

    public void AddText(string a, FontFamily b, FontStyle c, float d, PointF e, StringFormat f)
    {
        path.AddString(a, b, (int)c, d, e, f);
        currentPoint = new PointF?(path.GetLastPoint());
    }

    /// <summary>
    /// a decides whether the current point also returns to the figure start; with false it stays at
    /// the last drawn point.
    /// </summary>
    public void CloseFigure(bool a)
    {
        path.CloseFigure();
        if (a)
        {
            currentPoint = figureStart;
        }
    }

    public void CloseAllFigures(bool a)
    {
        path.CloseAllFigures();
        // The PointCount check keeps PathPoints indexing in range on an empty path.
        if (a && path.PointCount > 0)
        {
            currentPoint = new PointF?(path.PathPoints[path.PathPoints.Length - 1]);
        }
    }

    public void Flatten(Matrix a, float b)
    {
        PathBuilder self = this;
        self.path.Flatten(a, b);
    }

    /// <summary>
    /// Path bounds widened to include the current point when it differs from the path's last point.
    /// Example: with bounds X=0, W=10, a current X of -5 gives X=-5, W=15, and a current X of 15
    /// gives W=15 measured from the original X.
    /// </summary>
    public RectangleF GetExtendedBounds()
    {
        PointF e;
        float b, c, d1, e1;
        RectangleF bounds = path.GetBounds();
        b = bounds.X;
        c = bounds.Y;
        d1 = bounds.Width;
        e1 = bounds.Height;
        if (currentPoint.HasValue && path.PointCount > 0 && currentPoint.Value != path.GetLastPoint())
        {
            e = currentPoint.Value;
            if (e.X < b)
            {
                e = currentPoint.Value;
                d1 += bounds.X - e.X;
                b = e.X;
            }

            e = currentPoint.Value;
            if (Math.Abs(e.X - bounds.X) > d1)
            {
                e = currentPoint.Value;
                d1 = Math.Abs(e.X - bounds.X);
            }

            e = currentPoint.Value;
            if (e.Y < c)
            {
                e = currentPoint.Value;
                e1 += bounds.Y - e.Y;
                c = e.Y;
            }

            e = currentPoint.Value;
            if (Math.Abs(e.Y - bounds.Y) > e1)
            {
                e = currentPoint.Value;
                e1 = Math.Abs(e.Y - bounds.Y);
            }
        }

        return new RectangleF(b, c, d1, e1);
    }

    public PointF GetCurrentPoint()
    {
        PathBuilder self = this;
        return self.currentPoint.Value;
    }

    public void Reverse()
    {
        path.Reverse();
        // Reversing swaps the path's ends, so the current point becomes the old first point.
        currentPoint = new PointF?(path.GetLastPoint());
    }

    public void StartNewFigure()
    {
        path.StartFigure();
        // The figure start is set only when the path has points; the current point is left
        // unchanged.
        if (path.PointCount > 0)
        {
            figureStart = new PointF?(path.GetLastPoint());
        }
    }

    public void Transform(Matrix a)
    {
        // The tracked points go through the same matrix so they stay in the path's coordinate
        // space.
        path.Transform(a);
        if (currentPoint.HasValue)
        {
            PointF[] array = new PointF[] { currentPoint.Value };
            a.TransformPoints(array);
            currentPoint = new PointF?(array[0]);
            if (figureStart.HasValue)
            {
                array = new PointF[] { figureStart.Value };
                a.TransformPoints(array);
                figureStart = new PointF?(array[0]);
            }
        }
    }

    public GraphicsPath GetPath()
    {
        PathBuilder self = this;
        // Returns the builder's own path object, so edits made through it bypass current-point
        // tracking.
        return self.path;
    }

    public void Widen(Pen a)
    {
        path.Widen(a);
        // Widening replaces the outline, so the current point is reset to the widened path's last
        // point.
        currentPoint = new PointF?(path.GetLastPoint());
    }

    public FillMode GetFillMode()
    {
        PathBuilder self = this;
        return self.path.FillMode;
    }

    public void SetFillMode(FillMode a)
    {
        PathBuilder self = this;
        self.path.FillMode = a;
    }

    public PointF? TryGetCurrentPoint()
    {
        PathBuilder self = this;
        // Unlike GetCurrentPoint, returns null rather than reading .Value when no point is set.
        return self.currentPoint;
    }

    public object Clone()
    {
        PathBuilder result = new PathBuilder();
        // The path is cloned so the copy can be changed independently; the nullable points are
        // value types and copy directly.
        result.path = (GraphicsPath)path.Clone();
        result.currentPoint = currentPoint;
        result.figureStart = figureStart;
        return result;
    }

    public void SaveState(SerializationInfo a, StreamingContext b)
    {
        // The current point is stored even without a path; the other three keys are written only
        // when a path exists.
        a.AddValue(StringTable5.Lookup(-845028744), this.currentPoint, typeof(PointF));
        if (path != null)
        {
            a.AddValue(StringTable5.Lookup(-845028846), path.PathPoints, typeof(PointF[]));
            a.AddValue(StringTable5.Lookup(-845028831), path.PathTypes, typeof(byte[]));
            a.AddValue(StringTable5.Lookup(-845028815), path.FillMode, typeof(FillMode));
        }
    }
}
