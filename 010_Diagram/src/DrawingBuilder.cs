/*
 * Turns drawing calls into a tree of Drawing2 groups holding ShapeGeometry, TextShape and
 * EmbeddedImage objects, and divides most incoming coordinates by 72 before storing them. Each
 * shape takes its pen, brush, fill mode and transform from Context() at the moment it is added. It
 * then goes into currentGroup, which Clip, BeginGroup and AddPathWithRenderMode replace with
 * nested groups, while savedGroups keeps outer groups for later pops. Between BeginPath and
 * EndPath, line and curve calls add to a pending subpath instead of emitting shapes; the Apply
 * methods then style currentPath and commit it. ScaleToExtent hangs currentGroup under
 * patternGroup with a transform that fits the recorded extent to a target size.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

internal sealed class DrawingBuilder : RenderSink
{
    /// <summary>
    /// Path being assembled between BeginPath and one of the Apply methods. Some non-path calls
    /// also store their last shape here, so a later Apply call can restyle it and add it again.
    /// </summary>
    private ShapeGeometry currentPath;
    /// <summary>
    /// Open subpath that receives points while inPath is set. It is created lazily at Origin() and
    /// moved into currentPath by FlushPendingPath.
    /// </summary>
    private GeometryPath pendingPath;
    /// <summary>
    /// Set by BeginPath and cleared by EndPath. While true, the point-based Draw, Render and Stroke
    /// overloads add to pendingPath instead of creating shapes.
    /// </summary>
    private bool inPath;
    /// <summary>
    /// Outer groups saved by BeginGroup and PushGroup. RestoreGroup and PopGroupState pop them, and
    /// popping an empty Stack throws InvalidOperationException, so pushes and pops must pair.
    /// </summary>
    internal readonly Stack savedGroups = new Stack();
    /// <summary>
    /// Group that receives new shapes. Clip and AddPathWithRenderMode swap it for a nested clipping
    /// group.
    /// </summary>
    private Drawing2 currentGroup = new Drawing2();
    /// <summary>
    /// Top-level group. It holds embedded bitmap patterns, the default-mode clip groups, and
    /// finally currentGroup once ScaleToExtent runs.
    /// </summary>
    private readonly Drawing2 patternGroup = new Drawing2();
    private RectangleF layoutBounds = new RectangleF();

    internal DrawingBuilder(GraphicsStateTracker tracker)
        : base(tracker)
    {
        // Marks the sink dirty as soon as it exists, before anything has been drawn.
        Dirty = true;
    }

    internal override void Draw(PointF point, SizeF size)
    {
        ScaleToExtent(point, size);
    }

    /// <summary>
    /// Both text entry points share one routine, so Draw and Render with a string behave the same.
    /// </summary>
    internal override void Draw(PointF point, string text)
    {
        DrawTextAt(point, text);
    }

    internal override void Render(PointF point, string text)
    {
        DrawTextAt(point, text);
    }

    private void DrawTextAt(PointF point,string text)
    {
        // Copies the point so the shape and the later Pen call get the same value, which is not
        // tied to the caller's variable.
        PointF xlocation = new PointF(point.X, point.Y);
        AddTextShape(xlocation, text);
        // Calls Pen with the text location only when the alignment carries the
        // UpdateCurrentPosition flag; other alignments leave that state alone.
        if ((Context().GetTextAlign() & AimKind.UpdateCurrentPosition) == AimKind.UpdateCurrentPosition)
        {
            Pen(xlocation);
        }
    }


    /// <summary>
    /// Draws a single colored point as a zero-length line. Because its line style is set before
    /// AddGeometry, the shape is kept even though stroke and fill are both false.
    /// </summary>
    internal override void Draw(PointF point, Color color)
    {
        ShapeGeometry vline = ShapeGeometry.FromLine(point, point);
        vline.SetOwner(new LineStyle2(ColorConverter.ToStoredColor(color)));
        AddGeometry(vline, false, false);
    }

    internal override void Draw(PointF point)
    {
        // Builds a line from Origin() to the target, both divided by 72; for example, (144, 72)
        // becomes (2, 1).
        PointF[] scaledLocations = new PointF[2]
        {
            new PointF(Origin().X / 72f, Origin().Y / 72f),
            new PointF(point.X / 72f, point.Y / 72f)
        };
        if (inPath)
        {
            EnsurePendingPath();
            pendingPath.AppendPoints(scaledLocations);
        }
        else
        {
            var vline = ShapeGeometry.FromLine(scaledLocations[0], scaledLocations[1]);
            AddGeometry(vline, true, false);
        }
    }

    /// <summary>
    /// Outlines and fills the rectangle with the context pen and brush. Every field is divided by
    /// 72, so (144, 72, 288, 36) becomes (2, 1, 4, 0.5).
    /// </summary>
    internal override void Draw(RectangleF rect)
    {
        var scaledRectangle = new RectangleF(rect.X / 72f, rect.Y / 72f, rect.Width / 72f, rect.Height / 72f);
        var vobject = ShapeGeometry.FromRectangle(scaledRectangle);
        AddGeometry(vobject, true, true);
    }

    /// <summary>
    /// Same scaling as Draw(RectangleF), but strokes only.
    /// </summary>
    internal void FillRectangleAt(RectangleF rect)
    {
        var scaledRectangle = new RectangleF(rect.X / 72f, rect.Y / 72f, rect.Width / 72f, rect.Height / 72f);
        var vobject = ShapeGeometry.FromRectangle(scaledRectangle);
        AddGeometry(vobject, true, false);
    }

    /// <summary>
    /// Converts the given brush to a fill target before passing the shape to AddGeometry.
    /// </summary>
    internal void FillRectangleWithBrush(Brush brush, RectangleF rect)
    {
        var scaledRectangle = new RectangleF(rect.X / 72f, rect.Y / 72f, rect.Width / 72f, rect.Height / 72f);
        var vobject = ShapeGeometry.FromRectangle(scaledRectangle);
        vobject.SetGeometryTarget(BrushConverter.FromBrush(brush));
        AddGeometry(vobject, false, true);
    }

    internal override void Render(RectangleF rect)
    {
        var scaledRectangle = new RectangleF(rect.X / 72f, rect.Y / 72f, rect.Width / 72f, rect.Height / 72f);
        var vobject = ShapeGeometry.FromRectangle(scaledRectangle);
        AddGeometry(vobject, false, true);
    }

    /// <summary>
    /// Fills with a prebuilt paint node and adds the shape directly, bypassing AddGeometry. The
    /// draw mode and the pen are therefore not consulted, and a null target drops the shape.
    /// </summary>
    internal void FillRectangleWithPaint(RectangleF rect, MarkupNode paint)
    {
        var scaledRectangle = new RectangleF(rect.X / 72f, rect.Y / 72f, rect.Width / 72f, rect.Height / 72f);
        var vobject = ShapeGeometry.FromRectangle(scaledRectangle);
        vobject.SetGeometryTarget(paint);
        if (vobject.GetGeometryTarget() == null)
        {
            return;
        }

        vobject.SetFillMode(ToFillMode(Context().GetFillMode()));
        vobject.SetTransform(MatrixFormatter.FromMatrix(Context().GetTransform()));
        currentGroup.Add2(vobject);
    }

    /// <summary>
    /// Open polyline. Inside a path the scaled points extend the pending subpath; otherwise they
    /// become a stroked shape.
    /// </summary>
    internal override void Draw(PointF[] points)
    {
        var array = new PointF[points.Length];
        for (var i = 0; i < points.Length; i++)
        {
            array[i] = new PointF(points[i].X / 72f, points[i].Y / 72f);
        }

        if (inPath)
        {
            EnsurePendingPath();
            pendingPath.AppendPoints(array);
        }
        else
        {
            var vobject = GeometryPathBuilder.FromPoints(array, false);
            AddGeometry(vobject, true, false);
        }
    }

    /// <summary>
    /// Treats the points as Bezier control points. An empty array does nothing at all, neither
    /// inside nor outside a path.
    /// </summary>
    internal override void Render(PointF[] points)
    {
        if (points.Length > 0)
        {
            var array = new PointF[points.Length];
            for (var i = 0; i < array.Length; i++)
            {
                array[i] = new PointF(points[i].X / 72f, points[i].Y / 72f);
            }

            if (inPath)
            {
                EnsurePendingPath();
                pendingPath.AppendBeziers(array);
            }
            else
            {
                var vobject = ShapeGeometryFactory.CreatePathFromPoints(array);
                AddGeometry(vobject, true, false);
                currentPath = vobject;
            }
        }
    }

    /// <summary>
    /// Each inner array becomes its own run of points in the pending subpath when inside a path;
    /// otherwise all groups form one stroked shape.
    /// </summary>
    internal override void Draw(PointF[][] pointGroups)
    {
        if (inPath)
        {
            EnsurePendingPath();
            for (var i = 0; i < pointGroups.GetLength(0); i++)
            {
                var array = new PointF[pointGroups[i].Length];
                for (var j = 0; j < array.Length; j++)
                {
                    array[j] = new PointF(pointGroups[i][j].X / 72f, pointGroups[i][j].Y / 72f);
                }

                pendingPath.AppendPoints(array);
            }
        }
        else
        {
            var vobject = GeometryPathBuilder.FromPointGroups(pointGroups, false);
            AddGeometry(vobject, true, false);
            currentPath = vobject;
        }
    }

    /// <summary>
    /// Closed polygon that is both stroked and filled. Inside a path it only adds points, and the
    /// path's closing is decided later by the flush.
    /// </summary>
    internal override void Stroke(PointF[] points)
    {
        var array = new PointF[points.Length];
        for (var i = 0; i < points.Length; i++)
        {
            array[i] = new PointF(points[i].X / 72f, points[i].Y / 72f);
        }

        if (inPath)
        {
            EnsurePendingPath();
            pendingPath.AppendPoints(array);
            return;
        }
        var vobject = GeometryPathBuilder.FromPoints(array, true);
        AddGeometry(vobject, true, true);
        currentPath = vobject;
    }

    /// <summary>
    /// Closed polygon, filled only. It is also stored as currentPath so an Apply call can restyle
    /// it.
    /// </summary>
    internal void AppendPolygonPoints(PointF[] points)
    {
        var array = new PointF[points.Length];
        for (var i = 0; i < points.Length; i++)
        {
            array[i] = new PointF(points[i].X / 72f, points[i].Y / 72f);
        }
        var vobject = GeometryPathBuilder.FromPoints(array, true);
        AddGeometry(vobject, false, true);
        currentPath = vobject;
    }

    /// <summary>
    /// Open polyline, stroked only.
    /// </summary>
    internal void AppendPolylinePoints(PointF[] points)
    {
        var array = new PointF[points.Length];
        for (var i = 0; i < points.Length; i++)
        {
            array[i] = new PointF(points[i].X / 72f, points[i].Y / 72f);
        }

        var vobject = GeometryPathBuilder.FromPoints(array, false);
        AddGeometry(vobject, true, false);
    }

    /// <summary>
    /// Filled-only closed shape made of several point groups.
    /// </summary>
    internal override void Render(PointF[][] pointGroups)
    {
        var vobject = GeometryPathBuilder.FromPointGroups(pointGroups, true);
        AddGeometry(vobject, false, true);
        currentPath = vobject;
    }

    internal override void Draw(RectangleF rect, PointF start, PointF end)
    {
        var vobject = GeometryPathBuilder.FromArcSegments(rect, start, end);
        AddGeometry(vobject, true, false);
        currentPath = vobject;
    }

    /// <summary>
    /// Stroked arc from a start angle and sweep over the scaled bounding rectangle.
    /// </summary>
    internal void StrokeArc(RectangleF rect, float startAngle, float sweepAngle)
    {
        var scaledRectangle = new RectangleF(rect.X / 72f, rect.Y / 72f, rect.Width / 72f, rect.Height / 72f);
        var vobject = GeometryPathBuilder.FromRectangleAngles(scaledRectangle, startAngle, sweepAngle);
        AddGeometry(vobject, true, false);
    }

    /// <summary>
    /// Stroked and filled rectangle path, also kept as currentPath.
    /// </summary>
    internal override void Stroke(RectangleF rect)
    {
        var scaledRectangle = new RectangleF(rect.X / 72f, rect.Y / 72f, rect.Width / 72f, rect.Height / 72f);
        var vobject = GeometryPathBuilder.FromRectangle(scaledRectangle);
        AddGeometry(vobject, true, true);
        currentPath = vobject;
    }

    internal void StrokeRectangle(RectangleF rect)
    {
        var scaledRectangle = new RectangleF(rect.X / 72f, rect.Y / 72f, rect.Width / 72f, rect.Height / 72f);
        var vobject = GeometryPathBuilder.FromRectangle(scaledRectangle);
        AddGeometry(vobject, true, false);
    }

    internal void StrokeRectangleOutline(RectangleF rect)
    {
        var scaledRectangle = new RectangleF(rect.X / 72f, rect.Y / 72f, rect.Width / 72f, rect.Height / 72f);
        var vobject = GeometryPathBuilder.FromRectangle(scaledRectangle);
        AddGeometry(vobject, false, true);
        currentPath = vobject;
    }

    internal override void Render(RectangleF rect, PointF start, PointF end)
    {
        var scaledRectangle = new RectangleF(rect.X / 72f, rect.Y / 72f, rect.Width / 72f, rect.Height / 72f);
        var vobject = GeometryPathBuilder.FromArcSegmentsInches(scaledRectangle, start, end);
        AddGeometry(vobject, true, true);
        currentPath = vobject;
    }

    internal void StrokeArcInches(RectangleF rect, float startAngle, float sweepAngle)
    {
        var scaledRectangle = new RectangleF(rect.X / 72f, rect.Y / 72f, rect.Width / 72f, rect.Height / 72f);
        var vobject = GeometryPathBuilder.FromRectangleAnglesInches(scaledRectangle, startAngle, sweepAngle);
        AddGeometry(vobject, true, false);
        currentPath = vobject;
    }

    internal void FillArcInches(RectangleF rect, float startAngle, float sweepAngle)
    {
        var scaledRectangle = new RectangleF(rect.X / 72f, rect.Y / 72f, rect.Width / 72f, rect.Height / 72f);
        var vobject = GeometryPathBuilder.FromRectangleAnglesInches(scaledRectangle, startAngle, sweepAngle);
        AddGeometry(vobject, false, true);
    }

    /// <summary>
    /// Builds Bezier points for an open cardinal curve with the given tension and strokes them
    /// through StrokePolyline, which applies the 1/72 scaling.
    /// </summary>
    internal void StrokeOpenCurve(PointF[] points, float tension)
    {
        var array = new PointF[points.Length];
        for (var i = 0; i < points.Length; i++)
        {
            array[i] = new PointF(points[i].X / 72f, points[i].Y / 72f);
        }
        var transformedPoints = GeometryPathBuilder.ToBezierCurve(points, false, tension);
        StrokePolyline(transformedPoints);
    }

    /// <summary>
    /// Closed variant of the curve, passed to StrokePolyline for stroking.
    /// </summary>
    internal void StrokeClosedCurve(PointF[] points, float tension)
    {
        var array = new PointF[points.Length];
        for (var i = 0; i < points.Length; i++)
        {
            array[i] = new PointF(points[i].X / 72f, points[i].Y / 72f);
        }
        var transformedPoints = GeometryPathBuilder.ToBezierCurve(points, true, tension);
        StrokePolyline(transformedPoints);
    }

    internal void StrokePolyline(PointF[] points)
    {
        var array = new PointF[points.Length];
        for (var i = 0; i < points.Length; i++)
        {
            array[i] = new PointF(points[i].X / 72f, points[i].Y / 72f);
        }

        var vobject = GeometryPathBuilder.FromPolyline(array);
        AddGeometry(vobject, true, false);
    }

    /// <summary>
    /// Closed curve turned into Bezier points, then filled through FillPolyline.
    /// </summary>
    internal void FillClosedCurve(PointF[] points, float tension)
    {
        var array = new PointF[points.Length];
        for (var i = 0; i < points.Length; i++)
        {
            array[i] = new PointF(points[i].X / 72f, points[i].Y / 72f);
        }

        var transformedPoints = GeometryPathBuilder.ToBezierCurve(points, true, tension);
        FillPolyline(transformedPoints);
    }

    internal void FillPolyline(PointF[] points)
    {
        var array = new PointF[points.Length];
        for (var i = 0; i < points.Length; i++)
        {
            array[i] = new PointF(points[i].X / 72f, points[i].Y / 72f);
        }
        var vobject = GeometryPathBuilder.FromPolyline(array);
        AddGeometry(vobject, false, true);
    }

    /// <summary>
    /// Builds a path from points and per-point segment flags, optionally closed, and strokes it.
    /// </summary>
    internal void StrokeSegments(PointF[] points, PathSegmentFlags[] segmentTypes, bool closed)
    {
        var array = new PointF[points.Length];
        for (var j = 0; j < points.Length; j++)
        {
            array[j] = new PointF(points[j].X / 72f, points[j].Y / 72f);
        }

        var vobject = GeometryPathBuilder.FromSegments(array, segmentTypes, closed);
        AddGeometry(vobject, true, false);
    }

    internal void FillSegments(PointF[] points, PathSegmentFlags[] segmentTypes, bool closed)
    {
        var array = new PointF[points.Length];
        for (var j = 0; j < points.Length; j++)
        {
            array[j] = new PointF(points[j].X / 72f, points[j].Y / 72f);
        }

        var vobject = GeometryPathBuilder.FromSegments(array, segmentTypes, closed);
        AddGeometry(vobject, false, true);
    }

    /// <summary>
    /// Arc closed by its chord, stroked and filled. The start and end points are scaled by 1/72
    /// like the rectangle.
    /// </summary>
    internal override void Stroke(RectangleF rect, PointF start, PointF end)
    {
        var scaledRectangle = new RectangleF(rect.X / 72f, rect.Y / 72f, rect.Width / 72f, rect.Height / 72f);
        var vobject = GeometryPathBuilder.BuildArcWithChord(scaledRectangle, new PointF(start.X / 72f, start.Y / 72f), new PointF(end.X / 72f, end.Y / 72f));
        AddGeometry(vobject, true, true);
    }

    /// <summary>
    /// Rounded rectangle; the corner size is divided by 72 along with the rectangle.
    /// </summary>
    internal override void Draw(RectangleF rect, SizeF cornerSize)
    {
        var scaledRectangle = new RectangleF(rect.X / 72f, rect.Y / 72f, rect.Width / 72f, rect.Height / 72f);
        var scaledSize = new SizeF(cornerSize.Width / 72f, cornerSize.Height / 72f);
        var vobject = GeometryPathBuilder.FromRoundedRectangle(scaledRectangle, scaledSize);
        AddGeometry(vobject, true, true);
    }

    /// <summary>
    /// Adds a bitmap as a pattern entry in patternGroup using three nested groups. The outer group
    /// copies the current group's transform, the middle one moves to the destination origin, and
    /// the inner one clips to the source rectangle and scales source size to destination size. The
    /// image is decoded only to read its pixel size, and it is disposed in finally even if a later
    /// step throws.
    /// </summary>
    public void DrawImageBytes(byte[] imageData, RectangleF bounds, RectangleF sourceRect)
    {
        Image image = null;
        try
        {
            var scaledRectangle = new RectangleF(
                    (float)UnitConverter2.PixelsToPoints((double)(sourceRect.X / 72f)),
                    (float)UnitConverter2.PixelsToPoints((double)(sourceRect.Y / 72f)),
                    (float)UnitConverter2.PixelsToPoints((double)(sourceRect.Width / 72f)),
                    (float)UnitConverter2.PixelsToPoints((double)(sourceRect.Height / 72f)));
            var reg = new RectangleF((float)UnitConverter2.PixelsToPoints((double)bounds.X),
                    (float)UnitConverter2.PixelsToPoints((double)bounds.Y),
                    (float)UnitConverter2.PixelsToPoints((double)bounds.Width),
                    (float)UnitConverter2.PixelsToPoints((double)bounds.Height));

            image = Image.FromStream(new MemoryStream(imageData));
            var imageSize = new SizeF((float)UnitConverter2.PixelsToPoints((double)image.Width), (float)UnitConverter2.PixelsToPoints((double)image.Height));
            var vobject = new EmbeddedImage(new PointF(0f, 0f), imageSize, imageData);
            var vobject2 = new Drawing2();
            vobject2.Fill(currentGroup.GetDocument().Clone());

            var vobject3 = new Drawing2();
            vobject3.Fill(MatrixFormatter.FromMatrix(new Matrix(1f, 0f, 0f, 1f, reg.X, reg.Y)));
            var vobject4 = new Drawing2();
            vobject4.Line(ShapeGeometry.FromScaledRectangle(scaledRectangle));
            var matrix = new Matrix();
            // The scale maps the clipped source span onto the destination span. The translate then
            // shifts the source corner to the origin, so only the requested part of the image
            // shows.
            matrix.Scale(reg.Width / (72f * scaledRectangle.Width), reg.Height / (72f * scaledRectangle.Height));
            matrix.Translate(-scaledRectangle.X * 72f, -scaledRectangle.Y * 72f);
            vobject4.Fill(MatrixFormatter.FromMatrix(matrix));
            vobject4.Add2(vobject);
            vobject3.Add2(vobject4);
            vobject2.Add2(vobject3);
            patternGroup.Add2(vobject2);
        }
        finally
        {
            if (image != null)
            {
                image.Dispose();
            }
        }
    }

    /// <summary>
    /// Places the image at the bounds under a group that carries the context transform. The source
    /// rectangle is not read.
    /// </summary>
    internal override void Draw(RectangleF sourceRect, RectangleF bounds, byte[] imageData)
    {
        var vobject = new Drawing2();
        var location = new PointF(bounds.Left, bounds.Top);
        var imageSize = new SizeF(bounds.Width, bounds.Height);
        var vobject2 = new EmbeddedImage(location, imageSize, imageData);
        vobject.Add2(vobject2);
        vobject.Fill(MatrixFormatter.FromMatrix(Context().GetTransform()));
        currentGroup.Add2(vobject);
    }

    /// <summary>
    /// Like the plain image Draw, but it attaches the raster operation to the image and multiplies
    /// the given matrix into the group transform after the context transform.
    /// </summary>
    internal void DrawImageWithOperation(RectangleF sourceRect, RectangleF bounds, Matrix transform, Color color, RasterOperation rasterOperation, byte[] imageData)
    {
        var vobject = new Drawing2();
        var location = new PointF(bounds.Left, bounds.Top);
        var imageSize = new SizeF(bounds.Width, bounds.Height);
        var vobject2 = new EmbeddedImage(location, imageSize, imageData);
        vobject2.SetTransform(rasterOperation);
        vobject.Add2(vobject2);
        vobject.Fill(MatrixFormatter.FromMatrix(Context().GetTransform()));
        vobject.GetDocument().Multiply(MatrixFormatter.FromMatrix(transform));
        currentGroup.Add2(vobject);
    }

    /// <summary>
    /// Starts a clipping group. Once patternGroup has a transform whose scale factor times 72
    /// exceeds 5 (for example 0.1 gives 7.2), the rectangle goes straight into the ShapeGeometry
    /// constructor. Otherwise it is wrapped in a GeometryPath.
    /// </summary>
    internal override void Clip(RectangleF rect)
    {
        ShapeGeometry vobject;
        if (GetPatternGroup().GetDocument() != null && GetPatternGroup().GetDocument().GetScaleFactor() * 72f > 5f)
        {
            vobject = new ShapeGeometry(rect);
        }
        else
        {
            vobject = new ShapeGeometry();
            vobject.Add2(GeometryPath.FromRectangle(rect));
        }

        // The new group is nested in the current one and becomes current, so later shapes fall
        // inside the clip. Nothing here returns to the outer group.
        var vobject2 = new Drawing2();
        vobject2.Line(vobject);
        currentGroup.Add2(vobject2);
        currentGroup = vobject2;
    }

    /// <summary>
    /// Applies the context pen when stroke is requested and a pen exists, and the context brush
    /// when fill is requested. A shape ending with neither a line style nor a fill target is
    /// dropped.
    /// </summary>
    private void AddGeometry(ShapeGeometry shape, bool stroke, bool fill)
    {
        if (stroke && Context().GetPen() != null)
        {
            shape.SetOwner(PenConverter.CreateLineFormat(Context().GetPen()));
            var vobject = shape.GetOwner3();
            // Pen width is divided by 72 like coordinates, so a width of 144 becomes 2.
            vobject.SetWidth(vobject.GetWidth() / 72f);
        }
        if (fill)
        {
            shape.SetGeometryTarget(BrushConverter.FromBrush(Context().GetBrush()));
        }
        if (shape.GetOwner3() == null && shape.GetGeometryTarget() == null)
        {
            return;
        }

        // The Nop draw mode discards the shape. Any other mode stores it with the current fill
        // mode and a new Matrix built from the context transform's six elements.
        switch (Context().GetDrawMode())
        {
            default:
                shape.SetFillMode(ToFillMode(Context().GetFillMode()));
                float[] elements = Context().GetTransform().Elements;
                Matrix matrix = new Matrix(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]);
                shape.SetTransform(MatrixFormatter.FromMatrix(matrix));
                currentGroup.Add2(shape);
                break;
            case StylePayload.Nop:
                break;
        }
    }

    /// <summary>
    /// Maps the context fill mode to the GDI+ FillMode. Any value other than Alternate or Winding
    /// throws.
    /// </summary>
    [ConditionalWrite(true)]
    internal static FillMode ToFillMode(FillMode2 mode)
    {
        switch (mode)
        {
            case FillMode2.Alternate:
                return FillMode.Alternate;
            case FillMode2.Winding:
                return FillMode.Winding;
            default:
                throw new Exception(string.Format(StringTable.GetString2(-231350679), mode));
        }
    }

    /// <summary>
    /// Fits the recorded extent into the target size. For example, an extent of 1000x500 drawn into
    /// 500x250 gives scale 0.5 on each axis. If either area is zero or negative, both scales become
    /// 0.0001 instead of the divided values. The extent origin is then translated away and
    /// currentGroup is attached under patternGroup.
    /// </summary>
    private void ScaleToExtent(PointF point, SizeF size)
    {
        var lastValidTextSize = Pen().GetExtent();
        float scaleX = size.Width / lastValidTextSize.Width;
        float scaleY = size.Height / lastValidTextSize.Height;
        if (lastValidTextSize.Width * lastValidTextSize.Height <= 0f || size.Width * size.Height <= 0f)
        {
            scaleX = 0.0001f;
            scaleY = 0.0001f;
        }

        patternGroup.Fill(MatrixFormatter.FromMatrix(new Matrix(scaleX, 0f, 0f, scaleY, point.X, point.Y)));
        patternGroup.GetDocument().Translate(-Pen().GetOrigin().X, -Pen().GetOrigin().Y);
        patternGroup.Add2(currentGroup);
    }

    private void AddTextShape(PointF point,string text)
    {
        TextMeasurer font = Context().GetFont();
        // Measures with the font size divided by 72, then multiplies the measured size back by 72
        // for the stored text size.
        TextMeasurer scaledGPFont = FontCatalog.GetInstance().CreateMeasurer(font.FontName(), font.FontSize() / 72f, font.FontStyle());
        var size = scaledGPFont.MeasureSize(text);
        var unscaledsize = new SizeF(size.Width * 72f, size.Height * 72f);
        var vtext = new TextShape(scaledGPFont, ColorConverter.ToStoredColor(Context().GetTextColor()),
                ColorConverter.ToStoredColor(Context().GetTextColor()), point, text, unscaledsize,
                Context().GetTextOptions());

        scaledGPFont.IsUnderline();
        var vobject = new Drawing2();
        var elements = Context().GetTransform().Elements;
        var matrix = new Matrix(elements[0], elements[1], elements[2], elements[3],
                elements[4], elements[5]);
        // The signs of the context scale are applied to the group and divided out of the location.
        // This cancels a mirrored axis so glyphs stay upright while the anchor keeps its place.
        var num = System.Math.Sign(Context().GetScaleX());
        var num2 = System.Math.Sign(Context().GetScaleY());
        vobject.Fill(MatrixFormatter.FromMatrix(matrix));
        // GetTextTransform takes the point by ref, so the location used below may already be
        // adjusted for alignment.
        vobject.GetDocument().Multiply(MatrixFormatter.FromMatrix(Context().GetTextTransform(ref point, vtext.GetSize(), font)));
        vobject.GetDocument().Scale(num, num2);

        vtext.SetLocation(new PointF(point.X / num / 72f, point.Y / num2 / 72f));
        // With per-character spacing, each character becomes its own TextShape. The x position
        // advances by the spacing entries; for example, x 100 with spacing [10, 12] places
        // characters at 100, 110 and then 122 before the /72 scaling.
        if (Context().GetCharSpacing() != null)
        {
            var num3 = point.X;
            for (var i = 0; i < text.Length; i++)
            {
                var location = new PointF(num3 / num / 72f, point.Y / num2 / 72f);
                var vchar = new TextShape(scaledGPFont,
                        ColorConverter.ToStoredColor(Context().GetTextColor()),
                        ColorConverter.ToStoredColor(Context().GetTextColor()),
                        location, text[i].ToString(),
                        scaledGPFont.MeasureSize(text[i].ToString()),
                        Context().GetTextOptions());
                scaledGPFont.IsUnderline();
                vobject.Add2(vchar);
                num3 += (float)Context().GetCharSpacing()[i];
            }
        }
        else
        {
            vobject.Add2(vtext);
        }

        // The background is added to currentGroup before the text group, so it comes first among
        // that group's items.
        AddTextBackground(vtext, vobject);
        currentGroup.Add2(vobject);
    }

    /// <summary>
    /// Builds a rectangle behind the text filled with the background color, using a copy of the
    /// text group's transform and moved up by the font ascent. A transparent background mode with a
    /// white color skips it.
    /// </summary>
    private void AddTextBackground(TextShape textShape, Drawing2 textGroup)
    {
        var rectangle = new RectangleF(textShape.GetLocation(), textShape.GetSize());
        var vobject = ShapeGeometry.FromRectangle(rectangle);
        vobject.SetGeometryTarget(new SolidFillShape(ColorConverter.ToStoredColor(Context().GetBackgroundColor())));
        if (Context().GetBackgroundMode() == EnumKind.Transparent && Context().GetBackgroundColor().R == 255 && Context().GetBackgroundColor().G == 255 && Context().GetBackgroundColor().B == 255)
        {
            return;
        }

        vobject.SetTransform(textGroup.GetDocument().Clone());
        vobject.GetDocument().Translate(0f, -textShape.GetTextStyle().Ascent());
        currentGroup.Add2(vobject);
    }

    internal Drawing2 GetPatternGroup()
    {
        return patternGroup;
    }

    internal ShapeGeometry GetCurrentPath()
    {
        return currentPath;
    }

    internal void SetCurrentPath(ShapeGeometry path)
    {
        currentPath = path;
    }

    /// <summary>
    /// Starts a subpath at Origin() only if none is open, so consecutive path calls keep extending
    /// the same one.
    /// </summary>
    private void EnsurePendingPath()
    {
        if (pendingPath == null)
        {
            pendingPath = new GeometryPath(Origin());
        }
    }

    internal void FlushCurrentPath()
    {
        FlushPendingPath(true);
    }

    internal void FlushStrokePath()
    {
        FlushPendingPath(false);
    }

    /// <summary>
    /// Enters path mode with an empty currentPath and no open subpath.
    /// </summary>
    internal void BeginPath()
    {
        inPath = true;
        currentPath = new ShapeGeometry();
        pendingPath = null;
    }

    /// <summary>
    /// Closes off the open subpath without closing its figure, fixes the transform, and leaves path
    /// mode.
    /// </summary>
    internal void EndPath()
    {
        FlushPendingPath(false);
        ApplyPendingTransform();
        inPath = false;
    }

    /// <summary>
    /// Sets the transform from a clone of the context transform only while in path mode and only if
    /// none is set yet, so the first one wins.
    /// </summary>
    internal void ApplyPendingTransform()
    {
        if (inPath && currentPath.GetDocument() == null)
        {
            currentPath.SetTransform(MatrixFormatter.FromMatrix(Context().GetTransform()).Clone());
        }
    }

    /// <summary>
    /// Moves the open subpath into currentPath, closing its figure when asked. If currentPath is
    /// null, a new one is created with a copy of the current context transform. With no subpath
    /// open, nothing changes.
    /// </summary>
    private void FlushPendingPath(bool close)
    {
        if (pendingPath == null)
        {
            return;
        }

        pendingPath.Closed(close);
        if (currentPath == null)
        {
            currentPath = new ShapeGeometry();
            float[] elements = Context().GetTransform().Elements;
            Matrix matrix = new Matrix(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]);
            currentPath.SetTransform(MatrixFormatter.FromMatrix(matrix));
        }

        currentPath.SetFillMode(ToFillMode(Context().GetFillMode()));
        currentPath.Add2(pendingPath);
        pendingPath = null;
    }

    /// <summary>
    /// Needs both a currentPath and a context brush. It closes the open subpath, fills it, and
    /// commits it.
    /// </summary>
    internal void ApplyClipPath()
    {
        if (currentPath == null || Context().GetBrush() == null)
        {
            return;
        }
        FlushPendingPath(true);
        currentPath.SetGeometryTarget(BrushConverter.FromBrush(Context().GetBrush()));
        CommitCurrentPath();
    }

    /// <summary>
    /// Needs both a currentPath and a context pen. It keeps the subpath open, strokes it with the
    /// width divided by 72, and commits it.
    /// </summary>
    internal void ApplyLineStyle()
    {
        if (currentPath == null || Context().GetPen() == null)
        {
            return;
        }
        FlushPendingPath(false);
        currentPath.SetOwner(PenConverter.CreateLineFormat(Context().GetPen()));
        var vobject = currentPath.GetOwner3();
        vobject.SetWidth(vobject.GetWidth() / 72f);
        CommitCurrentPath();
    }

    /// <summary>
    /// Runs if either a brush or a pen exists. The fill target is always set from the brush, and
    /// the line style only when a pen exists.
    /// </summary>
    internal void ApplyClipAndLineStyle()
    {
        if (currentPath == null || (Context().GetBrush() == null && Context().GetPen() == null))
        {
            return;
        }
        FlushPendingPath(false);
        currentPath.SetGeometryTarget(BrushConverter.FromBrush(Context().GetBrush()));
        if (Context().GetPen() != null)
        {
            currentPath.SetOwner(PenConverter.CreateLineFormat(Context().GetPen()));
            var vobject = currentPath.GetOwner3();
            vobject.SetWidth(vobject.GetWidth() / 72f);
        }
        CommitCurrentPath();
    }

    /// <summary>
    /// Creates a child group inside the current one, saves the parent, and makes the child current.
    /// Path state is cleared so nothing pending crosses into the child.
    /// </summary>
    internal void BeginGroup()
    {
        var vobject = new Drawing2();
        currentGroup.Add2(vobject);
        savedGroups.Push(currentGroup);
        currentGroup = vobject;
        currentPath = null;
        pendingPath = null;
    }

    /// <summary>
    /// Saves the current group without switching it, for a later RestoreGroup or PopGroupState.
    /// </summary>
    internal void PushGroup()
    {
        savedGroups.Push(currentGroup);
    }

    internal void RestoreGroup()
    {
        currentGroup = (Drawing2)savedGroups.Pop();
    }

    /// <summary>
    /// Like RestoreGroup, but it also drops any path in progress.
    /// </summary>
    internal void PopGroupState()
    {
        currentGroup = (Drawing2)savedGroups.Pop();
        currentPath = null;
        pendingPath = null;
    }

    /// <summary>
    /// Adds currentPath to currentGroup with the current fill mode, then clears it so the next path
    /// starts fresh.
    /// </summary>
    private void CommitCurrentPath()
    {
        currentPath.SetFillMode(ToFillMode(Context().GetFillMode()));
        currentGroup.Add2(currentPath);
        currentPath = null;
    }

    /// <summary>
    /// Closes the pending subpath, then clips a new group by currentPath. By default the group goes
    /// into patternGroup at the top level. And nests it in the current group and removes the path
    /// from that group's items. Copy makes it a sibling of the current group only if that group has
    /// an owner; otherwise the path is just dropped. In every case currentPath ends up null.
    /// </summary>
    internal void AddPathWithRenderMode(RegionCombineMode mode)
    {
        FlushPendingPath(true);
        var vobject = new Drawing2();
        switch (mode)
        {
            default:
                vobject.Line(currentPath);
                patternGroup.Add2(vobject);
                currentGroup = vobject;
                currentPath = null;
                break;
            case RegionCombineMode.And:
                vobject.Line(currentPath);
                currentGroup.Add2(vobject);
                currentGroup.GetItems().Remove(currentPath);
                currentGroup = vobject;
                currentPath = null;
                break;
            case RegionCombineMode.Copy:
                if (currentGroup.GetOwner() != null)
                {
                    currentGroup.GetOwner().Add2(vobject);
                    currentGroup = vobject;
                    currentGroup.Line(currentPath);
                }
                currentPath = null;
                break;
        }
    }

    internal Drawing2 GetCurrentGroup()
    {
        return currentGroup;
    }

    internal void SetCurrentGroup(Drawing2 group)
    {
        currentGroup = group;
    }

    /// <summary>
    /// Holds bounds set by callers; nothing else here reads or changes them.
    /// </summary>
    internal RectangleF GetLayoutBounds()
    {
        return layoutBounds;
    }

    internal void SetLayoutBounds(RectangleF bounds)
    {
        layoutBounds = bounds;
    }
}
