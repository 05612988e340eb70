/*
 * TurtleCanvas turns drawing and text commands into node trees under Source, tracking the pen in
 * LastPoint. Each shape command resolves its points from LastPoint, either relatively or
 * absolutely. When ClearRequested is false, the shape is wrapped in a ClosedPath and a
 * GraphicsPath2, styled by AddShape and appended to Source. When ClearRequested is true, the
 * pieces collect in Annotations instead; StrokePath groups them into closed parts in pathParts,
 * FillPath merges those into pendingPath, and DrawImage emits that path. Text goes through Layout,
 * and SyncPosition copies its cursor back into LastPoint. Matrix, filter, antialias and rotation
 * changes drop an empty Source and create a new one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal partial class TurtleCanvas : ChartSeriesBase<StyledElement3, Node5>
{
    /// <summary>
    /// Built from the context and this canvas in the constructor; GetSource hands it out.
    /// </summary>
    protected internal DelegatingWriter state;
    /// <summary>
    /// Set by FillPath only when at least one part exists and emitted by DrawImage; ClosePath sets
    /// it back to null, while DrawImage leaves it in place.
    /// </summary>
    protected internal GraphicsPath2 pendingPath;
    /// <summary>
    /// Closed parts collected by StrokePath and drained by FillPath or ClosePath.
    /// </summary>
    protected internal IList<ClosedPath> pathParts = new List<ClosedPath>();

    public TurtleCanvas(IGraphicsContext3 context) : base(context)
    {
        state = new DelegatingWriter(context, this);
        Layout = new TextPathLayout2(this);
    }

    /// <summary>
    /// The relative flag reaches only the base call; the one-argument overload below does the point
    /// handling.
    /// </summary>
    public override void ApplyTransform(bool relative, float[] values)
    {
        base.ApplyTransform(relative, values);
        ApplyTransform(values);
    }

    /// <summary>
    /// Values are coordinate pairs. Example: LastPoint (10,10), values {1,2,3,4}, Inverted set, and
    /// not (ClearRequested and Changed). Then points becomes {10,10,11,12,14,16} and LastPoint ends
    /// at (14,16).
    /// </summary>
    public override void ApplyTransform(float[] values)
    {
        base.ApplyTransform(values);
        if (values == null || values.Length == 0)
        {
            return;
        }
        // The EvenLength result replaces values, and an empty result ends the call with no output.
        values = EvenLength(values);
        if (values.Length == 0)
        {
            return;
        }
        float[] points;
        // In this branch the current LastPoint is not prepended, and clearing Changed makes the
        // next call prepend it again.
        if (ClearRequested && Changed)
        {
            points = new float[values.Length];
            if (Inverted)
            {
                for (int i = 0; i < values.Length; i += 2)
                {
                    points[i] = LastPoint.X + values[i];
                    points[i + 1] = LastPoint.Y + values[i + 1];
                    LastPoint.X = points[i];
                    LastPoint.Y = points[i + 1];
                }
            }
            else
            {
                Array.Copy(values, 0, points, 0, values.Length);
                LastPoint.X = values[values.Length - 2];
                LastPoint.Y = values[values.Length - 1];
            }
            Changed = false;
        }
        else
        {
            // Two extra slots hold LastPoint as the first vertex, so the polyline continues from
            // the current position.
            points = new float[values.Length + 2];
            points[0] = LastPoint.X;
            points[1] = LastPoint.Y;
            if (Inverted)
            {
                for (int i = 0; i < values.Length; i += 2)
                {
                    points[i + 2] = LastPoint.X + values[i];
                    points[i + 2 + 1] = LastPoint.Y + values[i + 1];
                    LastPoint.X = points[i + 2];
                    LastPoint.Y = points[i + 2 + 1];
                }
            }
            else
            {
                Array.Copy(values, 0, points, 2, values.Length);
                LastPoint.X = values[values.Length - 2];
                LastPoint.Y = values[values.Length - 1];
            }
        }
        // With ClearRequested the point path waits in Annotations for StrokePath; otherwise it
        // becomes a finished unfilled shape at once.
        if (IsFilled)
        {
            PointPath pointPath = new PointPath(points);
            if (ClearRequested)
            {
                Annotations.Add(pointPath);
            }
            else
            {
                ClosedPath closedPath = new ClosedPath();
                closedPath.AddChild(pointPath);
                GraphicsPath2 path = new GraphicsPath2();
                path.AddChild(closedPath);
                AddShape(path, false, ClipMode.Default);
                Source.AddChild(path);
            }
        }
        // The comparison with ' ' skips the space and every control character.
        if (SymbolVisible && Symbol > ' ')
        {
            string symbolText = Symbol.ToString();
            TextRun2 run = LabelFormat;
            if (!Enabled)
            {
                run = AlternateLabelFormat;
            }
            // The font size is divided by ScaleY and ZoomY; e.g. size 12 with ScaleY 2 and ZoomY
            // 1.5 gives 4.
            run = new TextRun2(GetZone().GetFontState().CreateFont(run.GetName(), run.GetFontSize() / ScaleY / ZoomY, (FontStyle)run.GetStyleFlags()));
            ApplyLabelFormat(run);
            // The offset points.Length - values.Length skips the LastPoint pair when it was
            // prepended; e.g. 4 values in 6 points start at index 2.
            for (int i = 0; i < values.Length; i += 2)
            {
                // Symbols are placed at the resulting points, so relative offsets are accumulated.
                TextBlockBuilder2 builder = Layout.CreateBlocks(symbolText, points[points.Length - values.Length + i], points[points.Length - values.Length + i + 1], run)[0];
                Source.AddChild(builder.Build(this));
            }
        }
    }

    /// <summary>
    /// Lays out text from LastPoint with a 5% larger font than the symbol path uses.
    /// </summary>
    public override void ShowText(string text)
    {
        TextRun2 run = LabelFormat;
        if (!Enabled)
        {
            run = AlternateLabelFormat;
        }
        float x = LastPoint.X;
        float y = LastPoint.Y;
        run = new TextRun2(GetZone().GetFontState().CreateFont(run.GetName(), run.GetFontSize() * 1.05f / ScaleY / ZoomY, (FontStyle)run.GetStyleFlags()));
        ApplyLabelFormat(run);
        IList<TextBlockBuilder2> builders = Layout.CreateBlocks(text, x, y, run);
        if (builders.Count > 0)
        {
            foreach (TextBlockBuilder2 builder in builders)
            {
                // Expanded blocks are split into one block per glyph, starting at the builder's
                // own offset.
                if (builder.IsExpanded())
                {
                    foreach (TextBlockBuilder2 glyph in TextPathLayout2.SplitToGlyphs(builder, new PointF(builder.OffsetX(), builder.OffsetY())))
                    {
                        Source.AddChild(glyph.Build(this));
                    }
                }
                else
                {
                    TextBlock2 block = builder.Build(this);
                    Source.AddChild(block);
                }
            }
            // LastPoint follows the layout cursor only when at least one block was produced.
            SyncPosition();
        }
    }

    /// <summary>
    /// Zero offsets do nothing. Otherwise ShowText(null) runs before the cursor moves, so whatever
    /// CreateBlocks yields for null sits at the old position; LastPoint then follows the moved
    /// cursor.
    /// </summary>
    public override void Translate(float dx, float dy)
    {
        if (dx == 0f && dy == 0f)
        {
            return;
        }
        ShowText(null);
        Layout.MoveCursor(dx, dy);
        SyncPosition();
    }

    /// <summary>
    /// A cursor equal to PointF.Empty, i.e. (0,0), first gets a ShowText(null) pass; then the line
    /// is broken and LastPoint synced.
    /// </summary>
    public override void EndText()
    {
        if (Layout.GetCursor() == PointF.Empty)
        {
            ShowText(null);
        }
        Layout.BreakLine();
        SyncPosition();
    }

    /// <summary>
    /// The run argument only reaches the base call; it is then overwritten with a font from the
    /// label format chosen by enabled, and layout metrics are refreshed only when the cursor is not
    /// at (0,0).
    /// </summary>
    public override void EndGroup(TextRun2 run, bool enabled)
    {
        base.EndGroup(run, enabled);
        if (Layout.GetCursor() != PointF.Empty)
        {
            TextRun2 format = LabelFormat;
            if (!enabled)
            {
                format = AlternateLabelFormat;
            }
            run = new TextRun2(GetZone().GetFontState().CreateFont(format.GetName(), format.GetFontSize() / ScaleY / ZoomY, (FontStyle)format.GetStyleFlags()));
            Layout.SetMetrics(run);
        }
    }

    /// <summary>
    /// Refreshes layout metrics from LabelFormat after saving, unless the cursor is at (0,0).
    /// </summary>
    public override void Save()
    {
        base.Save();
        if (Layout.GetCursor() != PointF.Empty)
        {
            TextRun2 run = new TextRun2(GetZone().GetFontState().CreateFont(LabelFormat.GetName(), LabelFormat.GetFontSize() / ScaleY / ZoomY, (FontStyle)LabelFormat.GetStyleFlags()));
            Layout.SetMetrics(run);
        }
    }

    /// <summary>
    /// Same as Save, but the metrics come from AlternateLabelFormat.
    /// </summary>
    public override void BeginText()
    {
        base.BeginText();
        if (Layout.GetCursor() != PointF.Empty)
        {
            TextRun2 run = new TextRun2(GetZone().GetFontState().CreateFont(AlternateLabelFormat.GetName(), AlternateLabelFormat.GetFontSize() / ScaleY / ZoomY, (FontStyle)AlternateLabelFormat.GetStyleFlags()));
            Layout.SetMetrics(run);
        }
    }

    /// <summary>
    /// Drops an empty Source before the base returns the series list.
    /// </summary>
    public override IList<StyledElement3> GetSeries()
    {
        RemoveEmptyShape();
        return base.GetSeries();
    }

    /// <summary>
    /// PreviousWidth and PreviousHeight of -1 mean no earlier size, so no rescaling happens.
    /// Example: Width 200 after a previous 100 doubles ScaleX.
    /// </summary>
    protected internal override void UpdateLayout()
    {
        if (PreviousWidth != -1f)
        {
            ScaleX *= Width / PreviousWidth;
        }
        if (PreviousHeight != -1f)
        {
            ScaleY *= Height / PreviousHeight;
        }
        BottomLeft = new PointF(Location.X, Location.Y + Height);
        TopRight = new PointF(Location.X + Width, Location.Y);
        // With fewer than two channels the y axis points down from the top; otherwise the start is
        // placed at the bottom and the view rectangle spans the height from the flipped origin.
        if (ChannelCount < 2)
        {
            if (StartPoint == PointF.Empty)
            {
                StartPoint = new PointF(0f, 0f);
            }
            if (EndPoint == PointF.Empty)
            {
                EndPoint = new PointF(Width, Height);
            }
            ViewBounds = new RectangleF(0f, 0f, Width / ScaleX, Height / ScaleY);
        }
        else
        {
            if (StartPoint == PointF.Empty)
            {
                StartPoint = new PointF(0f, Height);
            }
            if (EndPoint == PointF.Empty)
            {
                EndPoint = new PointF(Width, 0f);
            }
            // The negative height makes the view rectangle extend upward from the flipped origin
            // at Height / ScaleY.
            ViewBounds = new RectangleF(0f, Height / ScaleY, Width / ScaleX, -Height / ScaleY);
        }
    }

    /// <summary>
    /// Removes Source from Sources only when it exists and has no children, so commands that add
    /// nothing leave no empty entries.
    /// </summary>
    protected void RemoveEmptyShape()
    {
        if (Source != null)
        {
            if (Source.GetChildCount() == 0)
            {
                Sources.Remove(Source);
            }
        }
    }

    /// <summary>
    /// Discards collected parts and any pending path, so a later DrawImage emits nothing.
    /// </summary>
    public override void ClosePath()
    {
        base.ClosePath();
        pathParts.Clear();
        pendingPath = null;
    }

    /// <summary>
    /// Consecutive non-ClosedPath nodes are grouped into a new closed part, and existing ClosedPath
    /// nodes are kept as their own parts. Example: [A, B, C(closed), D] yields {A,B}, C, {D}.
    /// Annotations is emptied afterwards.
    /// </summary>
    public override void StrokePath()
    {
        base.StrokePath();
        if (Annotations.Count < 1)
        {
            return;
        }
        ClosedPath part = new ClosedPath();
        foreach (Node5 node in Annotations)
        {
            if (node is ClosedPath)
            {
                if (part.GetChildCount() > 0)
                {
                    part.SetClosed(true);
                    pathParts.Add(part);
                    part = new ClosedPath();
                }
                pathParts.Add((ClosedPath)node);
            }
            else
            {
                part.AddChild(node);
            }
        }
        if (part.GetChildCount() > 0)
        {
            part.SetClosed(true);
            pathParts.Add(part);
        }
        Annotations.Clear();
    }

    /// <summary>
    /// StrokePath runs first, so any pieces still in Annotations are included. Then every part goes
    /// into one GraphicsPath2, which replaces pendingPath only if it has children.
    /// </summary>
    public override void FillPath()
    {
        base.FillPath();
        StrokePath();
        GraphicsPath2 path = new GraphicsPath2();
        foreach (ClosedPath part in pathParts)
        {
            path.AddChild(part);
        }
        pathParts.Clear();
        if (path.GetChildCount() > 0)
        {
            pendingPath = path;
        }
    }

    public override void ShowGlyph(char glyph)
    {
        base.ShowGlyph(glyph);
        Layout.SetPosition(5);
    }

    public override void NewPath()
    {
        base.NewPath();
        Layout.SetPosition(1);
    }

    /// <summary>
    /// Does nothing until FillPath has produced a path.
    /// </summary>
    public override void DrawImage(bool fill, ClipMode mode)
    {
        if (pendingPath == null)
        {
            return;
        }
        AddShape(pendingPath, fill, mode);
        Source.AddChild(pendingPath);
    }

    /// <summary>
    /// Any collected pieces are flushed into pendingPath first. The shape is the axis-aligned
    /// rectangle between LastPoint and the target. Example: LastPoint (10,10), relative x = -4, y =
    /// 6 gives left 6, top 10, width 4, height 6. LastPoint is not moved.
    /// </summary>
    public override void DrawLine(float x, float y, bool relative, bool fill)
    {
        base.DrawLine(x, y, relative, fill);
        if (ClearRequested)
        {
            FillPath();
        }
        GraphicsPath2 path;
        if (relative)
        {
            float left = Math.Min(LastPoint.X, LastPoint.X + x);
            float top = Math.Min(LastPoint.Y, LastPoint.Y + y);
            RectangleF bounds = new RectangleF(left, top, Math.Abs(x), Math.Abs(y));
            path = GraphicsPath2.FromRectangle(bounds);
        }
        else
        {
            float left = Math.Min(LastPoint.X, x);
            float top = Math.Min(LastPoint.Y, y);
            float width = Math.Abs(x - LastPoint.X);
            float height = Math.Abs(y - LastPoint.Y);
            RectangleF bounds = new RectangleF(left, top, width, height);
            path = GraphicsPath2.FromRectangle(bounds);
        }
        AddShape(path, fill, ClipMode.Default);
        Source.AddChild(path);
    }

    /// <summary>
    /// Builds a closed wedge. It runs a line from LastPoint to the start point, the arc around
    /// LastPoint, then a line from the arc end back to LastPoint.
    /// </summary>
    public override void DrawArc(float radius, float startAngle, float sweepAngle, bool fill)
    {
        base.DrawArc(radius, startAngle, sweepAngle, fill);
        if (ClearRequested)
        {
            FillPath();
        }
        // Only angles of 360 or more are reduced; negative angles pass through unchanged.
        if (startAngle >= 360f)
        {
            startAngle %= 360f;
        }
        // The start point uses the signed radius, before a negative radius turns the arc by 180
        // degrees.
        float endX = LastPoint.X + PageGeometry.ScaleByCosine(startAngle, radius);
        float endY = LastPoint.Y + PageGeometry.ScaleBySine(startAngle, radius);
        if (radius < 0f)
        {
            startAngle += 180f;
        }
        radius = Math.Abs(radius);
        GraphicsPath2 path = new GraphicsPath2();
        ClosedPath closedPath = new ClosedPath();
        path.AddChild(closedPath);
        float diameter = 2f * radius;
        RectangleF bounds = new RectangleF(LastPoint.X - radius, LastPoint.Y - radius, diameter, diameter);
        float[] arcEnd = new ArcSegment2(LastPoint.X, LastPoint.Y, Math.Abs(radius), startAngle, startAngle + sweepAngle).GetBlackPoint();
        ArcPathBuilder arc = new ArcPathBuilder(bounds, (double)startAngle, (double)sweepAngle);
        closedPath.AddLine(new PointF(LastPoint.X, LastPoint.Y), new PointF(endX, endY));
        closedPath.AddSegments(arc);
        closedPath.AddLine(new PointF(arcEnd[0], arcEnd[1]), new PointF(LastPoint.X, LastPoint.Y));
        closedPath.SetClosed(true);
        AddShape(path, fill, ClipMode.Default);
        Source.AddChild(path);
    }

    /// <summary>
    /// Adds a full closed circle of the given radius centred on LastPoint; value only reaches the
    /// base call.
    /// </summary>
    public override void LineTo(float radius, float value)
    {
        base.LineTo(radius, value);
        float diameter = 2f * radius;
        ArcPathBuilder circle = new ArcPathBuilder(new RectangleF(LastPoint.X - radius, LastPoint.Y - radius, diameter, diameter));
        ClosedPath closedPath = new ClosedPath();
        closedPath.AddSegments(circle);
        closedPath.SetClosed(true);
        if (ClearRequested)
        {
            Annotations.Add(closedPath);
            return;
        }
        GraphicsPath2 path = new GraphicsPath2();
        path.AddChild(closedPath);
        AddShape(path, false, ClipMode.Default);
        Source.AddChild(path);
    }

    /// <summary>
    /// Draws an arc around a centre, (x,y) offset from LastPoint when relative and absolute
    /// otherwise. The radius is the centre's distance to LastPoint, and the start angle is the
    /// absolute angle offset plus GetAngle. With ClearRequested the arc goes into Annotations as
    /// separate Bezier pieces; otherwise it is emitted as an unfilled shape. LastPoint then moves
    /// to the arc's end point.
    /// </summary>
    public override void DrawRectangle(float x, float y, float sweepAngle, float extent, bool relative)
    {
        base.DrawRectangle(x, y, sweepAngle, extent, relative);
        float startAngle;
        float radius;
        if (relative)
        {
            radius = PageGeometry.ComputeHypotenuse(x, y);
            PointF center = new PointF(LastPoint.X + x, LastPoint.Y + y);
            float angle = GetAngle(center, LastPoint);
            startAngle = Math.Abs(PageGeometry.ComputeAngleOffset(center.X, center.Y, LastPoint.X, LastPoint.Y));
            startAngle += angle;
            float diameter = 2f * radius;
            ArcPathBuilder arc = new ArcPathBuilder(new RectangleF(center.X - radius, center.Y - radius, diameter, diameter), (double)startAngle, (double)sweepAngle);
            if (ClearRequested)
            {
                foreach (CubicBezier segment in arc.ToBezierSegments())
                {
                    PathShape3 shape = new PathShape3(segment);
                    Annotations.Add(shape);
                }
            }
            else
            {
                ClosedPath closedPath = new ClosedPath();
                closedPath.AddSegments(arc);
                GraphicsPath2 path = new GraphicsPath2();
                path.AddChild(closedPath);
                AddShape(path, false, ClipMode.Default);
                Source.AddChild(path);
            }
            LastPoint.X = center.X + PageGeometry.ScaleByCosine(startAngle + sweepAngle, radius);
            LastPoint.Y = center.Y + PageGeometry.ScaleBySine(startAngle + sweepAngle, radius);
        }
        else
        {
            radius = PageGeometry.ComputeDistanceAlongLine(x, LastPoint.X, y, LastPoint.Y);
            PointF center = new PointF(x, y);
            float angle = GetAngle(center, LastPoint);
            startAngle = Math.Abs(PageGeometry.ComputeAngleOffset(center.X, center.Y, LastPoint.X, LastPoint.Y));
            startAngle += angle;
            float diameter = 2f * radius;
            ArcPathBuilder arc = new ArcPathBuilder(new RectangleF(center.X - radius, center.Y - radius, diameter, diameter), (double)startAngle, (double)sweepAngle);
            if (ClearRequested)
            {
                foreach (CubicBezier segment in arc.ToBezierSegments())
                {
                    PathShape3 shape = new PathShape3(segment);
                    Annotations.Add(shape);
                }
            }
            else
            {
                ClosedPath closedPath = new ClosedPath();
                closedPath.AddSegments(arc);
                GraphicsPath2 path = new GraphicsPath2();
                path.AddChild(closedPath);
                AddShape(path, false, ClipMode.Default);
                Source.AddChild(path);
            }
            LastPoint.X = center.X + PageGeometry.ScaleByCosine(startAngle + sweepAngle, radius);
            LastPoint.Y = center.Y + PageGeometry.ScaleBySine(startAngle + sweepAngle, radius);
        }
    }

    /// <summary>
    /// Draws the arc of the circle through LastPoint, (x1,y1) and (x2,y2). When relative, the first
    /// point is offset from LastPoint and the second from the first.
    /// </summary>
    public override void DrawRectangle(float x1, float y1, float x2, float y2, float extent, bool relative)
    {
        base.DrawRectangle(x1, y1, x2, y2, extent, relative);
        if (relative)
        {
            x1 = LastPoint.X + x1;
            y1 = LastPoint.Y + y1;
            x2 = x1 + x2;
            y2 = y1 + y2;
        }
        // The centre comes from the two chord slopes. Example: LastPoint (0,0), points (1,1) and
        // (2,0) give slopes 1 and -1, centre (1,0) and radius 1.
        float firstSlope = (y1 - LastPoint.Y) / (x1 - LastPoint.X);
        float secondSlope = (y2 - y1) / (x2 - x1);
        float centerX = (firstSlope * secondSlope * (LastPoint.Y - y2) + secondSlope * (LastPoint.X + x1) - firstSlope * (x1 + x2)) / (2f * (secondSlope - firstSlope));
        float centerY = -(1f / secondSlope) * (centerX - (x1 + x2) / 2f) + (y1 + y2) / 2f;
        float startAngle = PageGeometry.ComputeAngleOffset(centerX, centerY, LastPoint.X, LastPoint.Y);
        float sweepAngle = PageGeometry.ComputeAngleOffset(centerX, centerY, x2, y2);
        sweepAngle -= startAngle;
        float radius = PageGeometry.ComputeDistanceAlongLine(centerX, LastPoint.X, centerY, LastPoint.Y);
        float diameter = 2f * radius;
        ArcPathBuilder arc = new ArcPathBuilder(new RectangleF(centerX - radius, centerY - radius, diameter, diameter), (double)startAngle, (double)sweepAngle);
        // LastPoint moves to the end point before the arc is stored or emitted.
        LastPoint.X = x2;
        LastPoint.Y = y2;
        if (ClearRequested)
        {
            foreach (CubicBezier segment in arc.ToBezierSegments())
            {
                PathShape3 shape = new PathShape3(segment);
                Annotations.Add(shape);
            }
        }
        else
        {
            ClosedPath closedPath = new ClosedPath();
            closedPath.AddSegments(arc);
            GraphicsPath2 path = new GraphicsPath2();
            path.AddChild(closedPath);
            AddShape(path, false, ClipMode.Default);
            Source.AddChild(path);
        }
    }

    /// <summary>
    /// Each group of six values adds three points after LastPoint to form a four-point shape, and
    /// LastPoint moves to the third. Fewer than six values do nothing. Values past the last full
    /// group are ignored; e.g. 8 values make one group.
    /// </summary>
    public override void DrawPolygon(float[] values, bool relative)
    {
        base.DrawPolygon(values, relative);
        if (values.Length < 6)
        {
            return;
        }
        EvenLength(values);
        int count = values.Length / 6;
        for (int j = 0; j < count; j++)
        {
            PointF[] points = new PointF[4];
            points[0] = new PointF(LastPoint.X, LastPoint.Y);
            if (relative)
            {
                for (int k = 0; k < 3; k++)
                {
                    points[k + 1] = new PointF(LastPoint.X + values[j * 6 + k * 2], LastPoint.Y + values[j * 6 + k * 2 + 1]);
                }
                LastPoint.X = points[3].X;
                LastPoint.Y = points[3].Y;
            }
            else
            {
                for (int k = 0; k < 3; k++)
                {
                    points[k + 1] = new PointF(values[j * 6 + k * 2], values[j * 6 + k * 2 + 1]);
                }
                LastPoint.X = values[j * 6 + 4];
                LastPoint.Y = values[j * 6 + 5];
            }
            PathShape3 shape = new PathShape3(points);
            if (ClearRequested)
            {
                Annotations.Add(shape);
                if (Changed)
                {
                    Changed = false;
                }
            }
            else
            {
                ClosedPath closedPath = new ClosedPath();
                closedPath.AddChild(shape);
                GraphicsPath2 path = new GraphicsPath2();
                path.AddChild(closedPath);
                AddShape(path, false, ClipMode.Default);
                Source.AddChild(path);
            }
        }
    }

    /// <summary>
    /// After the base call, a set ValueRange is applied as a filter through AddFilter.
    /// </summary>
    public override void DrawCurve(float[] values, bool relative)
    {
        base.DrawCurve(values, relative);
        if (ValueRange != null)
        {
            AddFilter(ValueRange);
        }
    }

    /// <summary>
    /// A new matrix ends the current Source; an empty one is dropped before a fresh one is created.
    /// </summary>
    public override void SetMatrix(float[] matrix)
    {
        base.SetMatrix(matrix);
        RemoveEmptyShape();
        CreateSource();
    }

    /// <summary>
    /// The Highlighter scales are read before the base call changes them. After the call, a
    /// position away from the origin is rescaled by old over new. Example: old 2, new 4 gives
    /// factor 0.5, so (10,8) becomes (5,4). PreviousPoint is rescaled only when LastPoint is off
    /// the origin.
    /// </summary>
    public override void AddFilter(LineStyle2 style)
    {
        bool atOrigin = true;
        if (LastPoint.X != 0f || LastPoint.Y != 0f)
        {
            atOrigin = false;
        }
        float oldScaleX = Highlighter.GetHorizontalScale();
        float oldScaleY = Highlighter.GetVerticalScale();
        base.AddFilter(style);
        RemoveEmptyShape();
        CreateSource();
        if (!atOrigin)
        {
            float factorX = oldScaleX / Highlighter.GetHorizontalScale();
            float factorY = oldScaleY / Highlighter.GetVerticalScale();
            LastPoint = new PointF(LastPoint.X * factorX, LastPoint.Y * factorY);
            PreviousPoint = new PointF(PreviousPoint.X * factorX, PreviousPoint.Y * factorY);
        }
    }

    public override void RemoveFilter(LineStyle2 style)
    {
        base.RemoveFilter(style);
        RemoveEmptyShape();
        CreateSource();
    }

    /// <summary>
    /// Restarts Source only when one already exists.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetAntialiased(bool antialiased)
    {
        base.SetAntialiased(antialiased);
        if (Source != null)
        {
            RemoveEmptyShape();
            CreateSource();
        }
    }

    /// <summary>
    /// Recomputes BottomLeft for 0, 90, 180 or 270 degrees, from Location when UseLocation is set
    /// and from page box and offsets otherwise. Any other angle leaves BottomLeft at (0,0). Source
    /// is then restarted.
    /// </summary>
    public override void SetRotation(int angle)
    {
        base.SetRotation(angle);
        float x = 0f;
        float y = 0f;
        if (UseLocation)
        {
            switch (angle)
            {
                case 0:
                    x = Location.X;
                    y = BottomLeft.Y;
                    break;
                case 90:
                    x = -Location.X - HalfSpan;
                    y = GetZone().GetBlend().GetPageBox().GetLeft() + GetZone().GetBlend().GetPageBox().GetWidth();
                    break;
                case 180:
                    x = Location.X - GetZone().GetBlend().GetPageBox().GetWidth();
                    y = GetZone().GetBlend().GetPageBox().GetHeight() + Location.Y;
                    break;
                case 270:
                    x = Location.X + HalfSpan;
                    y = GetZone().GetBlend().GetPageBox().GetHeight() + Location.Y - HalfSpan;
                    break;
            }
        }
        else
        {
            switch (angle)
            {
                case 0:
                    x = GetZone().GetBlend().GetOffsetX();
                    y = GetZone().GetBlend().GetOffsetY() + GetZone().GetBlend().GetMarginTop() + Height;
                    break;
                case 90:
                    x = -GetZone().GetBlend().GetPageBox().GetTop() - HalfSpan;
                    y = GetZone().GetBlend().GetOffsetY() + GetZone().GetBlend().GetMarginTop() + Height + HalfSpan;
                    break;
                case 180:
                    x = -GetZone().GetBlend().GetPageBox().GetTop();
                    y = GetZone().GetBlend().GetPageBox().GetWidth() + GetZone().GetBlend().GetPageBox().GetHeight();
                    break;
                case 270:
                    x = GetZone().GetBlend().GetPageBox().GetTop() + HalfSpan;
                    y = GetZone().GetBlend().GetPageBox().GetWidth() + GetZone().GetBlend().GetPageBox().GetHeight() - HalfSpan;
                    break;
            }
        }
        BottomLeft = new PointF(x, y);
        RemoveEmptyShape();
        CreateSource();
    }

    /// <summary>
    /// With fill, SetStrokePaint gets a brush from the renderer colour and a clone of the axis
    /// colour, scaled by scale times zoom, and the clip mode becomes the fill rule. Without fill,
    /// SetFillPaint gets the CreateStroke result.
    /// </summary>
    protected internal void AddShape(GraphicsPath2 path, bool fill, ClipMode mode)
    {
        if (fill)
        {
            ApplyRendererFlags(Renderer);
            Renderer.SetColor(Axis.GetColor(Axis.GetIndex()));
            ColorValue8 startColor = Renderer.GetColor();
            ColorValue8 endColor = (ColorValue8)Axis.GetColor(Axis.GetIndex()).Clone();
            path.SetStrokePaint(BrushFactory2.CreateBrush(startColor, endColor, GetScaleX() * GetZoomX(), GetScaleY() * GetZoomY()));
            path.SetFillRule(mode);
        }
        else
        {
            path.SetFillPaint(CreateStroke(GetAxisValue()));
        }
    }

    /// <summary>
    /// The width is the axis line width divided by ScaleX and the absolute ZoomX; e.g. 2 with
    /// ScaleX 4 and ZoomX -0.5 gives 1. The end cap copies the start cap.
    /// </summary>
    public StrokeStyle5 CreateStroke(ColorValue8 color)
    {
        float width = Axis.GetLineWidth(Axis.GetIndex()) / ScaleX / Math.Abs(ZoomX);
        StrokeStyle5 stroke = new StrokeStyle5(BrushFactory2.CreateBrush(color), width);
        stroke.StartCap((LineCap)CodeTables.GetDistance(Stroke.GetLineCap()));
        stroke.EndCap(stroke.StartCap());
        stroke.LineJoin((LineJoin)CharacterTables.GetFourthValue(Stroke.GetLineJoin()));
        stroke.MiterLimit(Stroke.GetMiterLimit());
        if (Fill != null)
        {
            // The dash lengths are divided by the stroke width, and Fill's dash is reset after
            // being read.
            float[] dashes = PageGeometry.DivideArrayElements(Fill.GetDashArray(GetOpacity(), ScaleX * Math.Abs(ZoomX)), width);
            Fill.ResetDash();
            stroke.DashPattern(dashes);
            stroke.DashOffset(Fill.GetDashOffset());
        }
        return stroke;
    }

    /// <summary>
    /// Copies the layout cursor into LastPoint so later shapes continue from where text ended.
    /// </summary>
    protected internal void SyncPosition()
    {
        LastPoint.X = Layout.GetCursor().X;
        LastPoint.Y = Layout.GetCursor().Y;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override IStyleSetter GetSource()
    {
        return state;
    }
}
