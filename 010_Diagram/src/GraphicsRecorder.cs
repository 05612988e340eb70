/*
 * Records drawing callbacks as a tree of Drawing2 groups instead of painting them. Render builds a
 * ShapeDrawer2 for the input format and constructs the recorder, then lets the drawer's Draw call
 * back into the overrides and returns the root group. Each shape callback turns its arguments into
 * a ShapeGeometry, TextShape or EmbeddedImage. It takes stroke, fill, fill mode and transform from
 * the drawer's current TextLayoutState and appends the result to currentGroup. From Restore until
 * BeginGroup, several point-based callbacks append to currentFigure instead; SetClipping folds
 * that figure into clippingPath, which BeginPath, EndPath or ClosePath add as a shape and
 * DrawShape turns into the current group's clip. Flush and PopGroup nest and unnest groups through
 * a stack, while Clip, ClipOut and End start a sibling group so that a changed clip region affects
 * only later shapes.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

sealed class GraphicsRecorder : Renderer
{
    /// <summary>
    /// Supplies the drawing state (line style, fill, fill mode, transform, clip region, text mode)
    /// and the current pen position; every recorded shape reads its style from here at the time of
    /// the call.
    /// </summary>
    readonly ShapeDrawer2 drawer;

    /// <summary>
    /// Path collected in clipping mode; Restore creates it, and BeginPath, EndPath, ClosePath and
    /// DrawShape set it back to null once they have used it.
    /// </summary>
    ShapeGeometry clippingPath;
    /// <summary>
    /// Set by Restore and cleared by BeginGroup; while it is set, DrawPoint, DrawPolyline,
    /// DrawPolygon, FillPolygon and the two poly-polygon calls build figures instead of adding
    /// shapes.
    /// </summary>
    bool isClippingPath;
    /// <summary>
    /// Figure under construction; EnsureFigure creates it lazily and SetClipping moves it into
    /// clippingPath and leaves it null again.
    /// </summary>
    GeometryPath currentFigure;

    /// <summary>
    /// Top of the recorded tree, returned by Render and GetRootGroup; it holds the scaled child
    /// group made in the constructor.
    /// </summary>
    readonly Drawing2 root;
    /// <summary>
    /// Target for every new shape; Flush, PopGroup and StartSiblingGroup move it around the tree.
    /// </summary>
    Drawing2 currentGroup;

    /// <summary>
    /// Origin used by the previous text call, after any substitution; AddText compares the next
    /// origin against it.
    /// </summary>
    PointF lastTextOrigin = PointF.Empty;
    /// <summary>
    /// Parents saved by Flush and restored by PopGroup, so each PopGroup needs an earlier Flush;
    /// popping an empty Stack throws InvalidOperationException.
    /// </summary>
    readonly Stack groupStack = new Stack();

    private GraphicsRecorder(ImageReader rootGeometry, ShapeDrawer2 sheet, SizeF clientSize)
    {
        drawer = sheet;

        root = new Drawing2();

        // Shapes go into a child of root rather than into root itself, so the scaling transform
        // below sits on that child.
        Drawing2 l2 = new Drawing2();
        root.Add(l2);
        currentGroup = l2;

        RectangleF bbox = rootGeometry.GetBounds();
        // Fits the source bounds to the client area: bounds 200 by 100 in a 400 by 300 client give
        // scaleX 2 and scaleY 3. A zero width or height gives an infinite scale.
        float scaleX = clientSize.Width / bbox.Width;
        float scaleY = clientSize.Height / bbox.Height;
        currentGroup.SetTransform(new TransformMatrix(scaleX, 0, 0, scaleY, 0, 0));
        // The translation is prepended so it acts before the scale and the bounds' top-left corner
        // lands on (0,0). With bounds at (10,20), point (110,70) becomes (100,50) and then
        // (200,150).
        currentGroup.GetDocument().Translate(-bbox.X, -bbox.Y, MatrixOrder.Prepend);
    }

    /// <summary>
    /// Wraps the raw bytes in an ImageReader and uses the overload below.
    /// </summary>
    public static Drawing2 Render(byte[] data, SizeF clientSize, ToggleState context)
    {
        return Render(new ImageReader(data), clientSize, context);
    }

    public static Drawing2 Render(ImageReader rootGeometry, SizeF clientSize, ToggleState context)
    {
        // The drawer has to exist before the recorder, because the constructor keeps it for
        // reading state. The recorder has to exist before Draw, which calls back into it.
        ShapeDrawer2 sheet = ShapeDrawer2.Create(rootGeometry.GetFormat());
        GraphicsRecorder renderer = new GraphicsRecorder(rootGeometry, sheet, clientSize);

        sheet.Draw(rootGeometry, renderer, context);

        return renderer.GetRootGroup();
    }

    internal override void Reset()
    {
        // Reads the size from the drawer's document and applies it both to the drawer and to the
        // state's page size.
        SizeF clientSize = drawer.GetDocument().GetSize();
        drawer.SetSize(clientSize);
        drawer.GetState().SetPageSize(clientSize);
    }

    /// <summary>
    /// FillText and DrawText are recorded the same way, through AddText.
    /// </summary>
    internal override void FillText(PointF org, string text)
    {
        AddText(org, text);
    }

    internal override void DrawText(PointF org, string text)
    {
        AddText(org, text);
    }

    private void AddText(PointF org, string text)
    {
        // With the PositionCache text-mode bit set, text drawn again at the previous origin
        // continues from the pen position. "AB" at (10,5) with width 12 moves the pen to (22,5),
        // so a second call at (10,5) is placed at (22,5).
        bool trackPosition = (drawer.GetState().GetTextMode() & AimKind.PositionCache) != 0;
        if (trackPosition && org == lastTextOrigin)
        {
            org = drawer.GetPosition();
        }
        // The substituted origin is what gets stored, so in the example a third call at (10,5) no
        // longer matches (22,5) and is placed at (10,5).
        lastTextOrigin = org;

        TextLayoutState state = drawer.GetState();
        SizeF size = state.MeasureText(text);

        TextShape path = new TextShape(state.Font(), state.SecondaryColor(), ArgbColor.Empty, org, text, size, state.Offset());
        // AlignText receives the origin in a one-element array, and the location is read back from
        // that array afterwards; its return value becomes the shape's parent.
        PointF[] pts = { org };
        path.SetParent(state.AlignText(pts, size, path.GetTextStyle()));
        path.SetLocation(pts[0]);

        // The bounds rectangle is added before the text itself, so it comes first in the group.
        AddTextBounds(path);

        currentGroup.Add(path);

        if (trackPosition)
        {
            // The pen advances from org, not from the aligned location, by the measured width.
            drawer.SetPosition(new PointF(org.X + size.Width, org.Y));
        }
    }

    internal override void DrawImageAt(PointF org, ArgbColor color)
    {
        ShapeGeometry line = ShapeGeometry.FromLine(org, org);
        line.SetOwner(new LineStyle2(color));
        AddGeometry(line, false, false);
    }

    internal override void DrawPoint(PointF org)
    {
        // In clipping mode the segment from the pen position to org joins the open figure;
        // otherwise it is recorded as a stroke-only line.
        if (isClippingPath)
        {
            EnsureFigure();
            PointF[] pts = { drawer.GetPosition(), org };
            currentFigure.AppendPoints(pts);
        }
        else
        {
            ShapeGeometry line = ShapeGeometry.FromLine(drawer.GetPosition(), org);
            AddGeometry(line, true, false);
        }
    }

    /// <summary>
    /// The two flags passed to AddGeometry select stroke and fill. DrawRectangle asks for both,
    /// FillRectangle for stroke only and DrawRectangleBounds for fill only.
    /// </summary>
    internal override void DrawRectangle(RectangleF rect)
    {
        ShapeGeometry path = ShapeGeometry.FromRectangle(rect);
        AddGeometry(path, true, true);
    }

    internal void FillRectangle(RectangleF rect)
    {
        ShapeGeometry path = ShapeGeometry.FromRectangle(rect);
        AddGeometry(path, true, false);
    }

    internal override void DrawRectangleBounds(RectangleF rect)
    {
        ShapeGeometry path = ShapeGeometry.FromRectangle(rect);
        AddGeometry(path, false, true);
    }

    /// <summary>
    /// Recorded as fill only with combinePath set, so any state fill is swapped for a solid fill of
    /// the primary fill type.
    /// </summary>
    internal override void ClipRectangle(RectangleF rect)
    {
        ShapeGeometry path = ShapeGeometry.FromRectangle(rect);
        AddGeometry(path, false, true, true);
    }

    internal override void DrawPath(RectangleRegion path, LineStyle2 lineStyle, MarkupNode fill)
    {
        ShapeGeometry geometry = new ShapeGeometry();
        // Each rectangle of the region becomes its own figure within one geometry. Stroke and fill
        // come from the arguments, while fill mode and transform still come from the state.
        for (int i = 0; i < path.GetRectangles().Count; i++)
        {
            geometry.Add(GeometryPath.FromRectangle((RectangleF)path.GetRectangles()[i]));
        }
        AddGeometry(geometry, lineStyle, fill);
    }

    internal override void DrawPolyline(PointF[] points)
    {
        // An empty array records nothing.
        if (points.Length > 0)
        {
            if (isClippingPath)
            {
                EnsureFigure();
                currentFigure.AppendPoints(points);
            }
            else
            {
                ShapeGeometry polygon = ShapeGeometryFactory.CreatePath(points, false);
                AddGeometry(polygon, true, false);
            }
        }
    }

    internal override void DrawPolygon(PointF[] points)
    {
        if (points.Length > 0)
        {
            PointF[] newPoints = new PointF[points.Length];
            for (var i = 0; i < newPoints.Length; i++)
            {
                // Each coordinate is divided by 72, so (144, 36) becomes (2, 0.5). The scaled
                // points are then appended as Bézier points in clipping mode, or recorded as a
                // stroke-only path otherwise.
                newPoints[i] = new PointF(points[i].X / 72, points[i].Y / 72);
            }

            if (isClippingPath)
            {
                EnsureFigure();
                currentFigure.AppendBeziers(newPoints);
            }
            else
            {
                ShapeGeometry polygon = ShapeGeometryFactory.CreatePathFromPoints(newPoints);
                AddGeometry(polygon, true, false);
            }
        }
    }

    internal override void FillPolyPolygon(PointF[][] points)
    {
        if (points.Length >= 0)
        {
            // In clipping mode each sub-array is finished as its own figure, passing false to
            // Closed. Otherwise all sub-arrays form one stroke-only path.
            if (isClippingPath)
            {
                foreach (PointF[] arcPoints in points)
                {
                    EnsureFigure();
                    currentFigure.AppendPoints(arcPoints);
                    SetClipping(false);
                }
            }
            else
            {
                ShapeGeometry arc = ShapeGeometryFactory.CreatePathFromPolylines(points, false);
                AddGeometry(arc, true, false);
            }
        }
    }

    internal override void FillPolygon(PointF[] points)
    {
        if (points.Length > 0)
        {
            // In clipping mode the points form one figure finished with true; otherwise the closed
            // path is both stroked and filled.
            if (isClippingPath)
            {
                EnsureFigure();
                currentFigure.AppendPoints(points);
                SetClipping(true);
            }
            else
            {
                ShapeGeometry po = ShapeGeometryFactory.CreatePath(points, true);
                AddGeometry(po, true, true);
            }
        }
    }

    /// <summary>
    /// Unlike FillPolygon, this method and StrokeClosedPolygon ignore clipping mode and add a
    /// closed path directly: fill only here, stroke only there.
    /// </summary>
    internal void FillClosedPolygon(PointF[] points)
    {
        if (points.Length > 0)
        {
            ShapeGeometry po = ShapeGeometryFactory.CreatePath(points, true);
            AddGeometry(po, false, true);
        }
    }

    internal void StrokeClosedPolygon(PointF[] points)
    {
        if (points.Length > 0)
        {
            ShapeGeometry po = ShapeGeometryFactory.CreatePath(points, true);
            AddGeometry(po, true, false);
        }
    }

    internal override void DrawPolyPolygon(PointF[][] points)
    {
        if (points.Length > 0)
        {
            // In clipping mode each sub-array becomes a figure finished with true; otherwise all
            // of them form one path that is stroked and filled.
            if (isClippingPath)
            {
                foreach (PointF[] arcPoints in points)
                {
                    EnsureFigure();
                    currentFigure.AppendPoints(arcPoints);
                    SetClipping(true);
                }
            }
            else
            {
                ShapeGeometry arc = ShapeGeometryFactory.CreatePathFromPolylines(points, true);
                AddGeometry(arc, true, true);
            }
        }
    }

    /// <summary>
    /// The arc, pie, rectangle and rounded-rectangle callbacks below differ only in the
    /// ShapeGeometryFactory builder they call and in which of stroke and fill they request.
    /// </summary>
    internal override void DrawLinearGradient(RectangleF rect, PointF arcOrigin, PointF arcEnd)
    {
        ShapeGeometry arc = ShapeGeometryFactory.CreateArcPath(rect, arcOrigin, arcEnd);
        AddGeometry(arc, true, false);
    }

    internal void StrokeArc(RectangleF rect, float origineAngle, float arcAngle)
    {
        ShapeGeometry arc = ShapeGeometryFactory.CreateEllipsePath(rect, origineAngle, arcAngle);
        AddGeometry(arc, true, false);
    }

    internal override void DrawRectanglePath(RectangleF rect)
    {
        ShapeGeometry arc = ShapeGeometryFactory.CreateRectanglePath(rect);
        AddGeometry(arc, true, true);
    }

    internal void StrokeRectangle(RectangleF rect)
    {
        ShapeGeometry arc = ShapeGeometryFactory.CreateRectanglePath(rect);
        AddGeometry(arc, true, false);
    }

    internal void FillRectangleNoStroke(RectangleF rect)
    {
        ShapeGeometry arc = ShapeGeometryFactory.CreateRectanglePath(rect);
        AddGeometry(arc, false, true);
    }

    internal override void DrawPie(RectangleF rect, PointF arcOrigin, PointF arcEnd)
    {
        ShapeGeometry arc = ShapeGeometryFactory.CreateArcWithLines(rect, arcOrigin, arcEnd);
        AddGeometry(arc, true, true);
    }

    internal void StrokePie(RectangleF rect, float origineAngle, float arcAngle)
    {
        ShapeGeometry arc = ShapeGeometryFactory.CreateArcWithLinesSized(rect, origineAngle, arcAngle);
        AddGeometry(arc, true, false);
    }

    internal void FillPie(RectangleF rect, float origineAngle, float arcAngle)
    {
        ShapeGeometry arc = ShapeGeometryFactory.CreateArcWithLinesSized(rect, origineAngle, arcAngle);
        AddGeometry(arc, false, true);
    }

    /// <summary>
    /// Both smoothing variants turn the points into a curve with the given tension, open here and
    /// closed in StrokePolygonScaled, and record it as stroke only through StrokePolyline.
    /// </summary>
    internal void FillPolygonScaled(PointF[] points, float tension)
    {
        PointF[] points1 = ShapeGeometryFactory.CreateSmoothCurvePath(points, false, tension);
        StrokePolyline(points1);
    }

    internal void StrokePolygonScaled(PointF[] points, float tension)
    {
        PointF[] points1 = ShapeGeometryFactory.CreateSmoothCurvePath(points, true, tension);
        StrokePolyline(points1);
    }

    internal void StrokePolyline(PointF[] points)
    {
        ShapeGeometry arc = ShapeGeometryFactory.CreatePathFromPoints(points);
        AddGeometry(arc, true, false);
    }

    /// <summary>
    /// The closed smooth curve is recorded as fill only through FillPolyline.
    /// </summary>
    internal void FillCurve(PointF[] points, float tension)
    {
        PointF[] points1 = ShapeGeometryFactory.CreateSmoothCurvePath(points, true, tension);
        FillPolyline(points1);
    }

    internal void FillPolyline(PointF[] points)
    {
        ShapeGeometry arc = ShapeGeometryFactory.CreatePathFromPoints(points);
        AddGeometry(arc, false, true);
    }

    /// <summary>
    /// The segment types and the winding flag go to the factory; this variant records stroke only,
    /// and AddPathWithPens records fill only.
    /// </summary>
    internal void AddPathWithBrushes(PointF[] points, PathSegmentFlags2[] types, bool isClockWise)
    {
        ShapeGeometry arc = ShapeGeometryFactory.CreatePathFromSegmentTypes(points, types, isClockWise);
        AddGeometry(arc, true, false);
    }

    internal void AddPathWithPens(PointF[] points, PathSegmentFlags2[] types, bool isClockWise)
    {
        ShapeGeometry arc = ShapeGeometryFactory.CreatePathFromSegmentTypes(points, types, isClockWise);
        AddGeometry(arc, false, true);
    }

    internal override void FillLinearGradient(RectangleF rect, PointF arcOrigin, PointF arcEnd)
    {
        ShapeGeometry arc = ShapeGeometryFactory.CreateArcWithLine(rect, arcOrigin, arcEnd);
        AddGeometry(arc, true, true);
    }

    internal override void DrawSizedRectangle(RectangleF rect, SizeF size)
    {
        ShapeGeometry arc = ShapeGeometryFactory.CreateRoundedRectanglePath(rect, size);
        AddGeometry(arc, true, true);
    }

    /// <summary>
    /// The image is placed in a group of its own whose transform is the state transform; its
    /// position and size come from sourceRect.
    /// </summary>
    internal override void DrawImage(RectangleF destRect, RectangleF sourceRect, byte[] image)
    {
        Drawing2 path = new Drawing2();
        PointF destLoc = new PointF(sourceRect.Left, sourceRect.Top);
        SizeF destSize = new SizeF(sourceRect.Width, sourceRect.Height);
        EmbeddedImage img = new EmbeddedImage(destLoc, destSize, image);
        path.Add(img);
        path.SetTransform(drawer.GetState().Transform().Clone());
        currentGroup.Add(path);
    }

    internal override void DrawTransformedImage(RectangleF destRect, RectangleF sourceRect, TransformMatrix matrix, ArgbColor colorMatrix, ImageKind2 attributes, byte[] image)
    {
        Drawing2 path = new Drawing2();
        PointF destLoc = new PointF(sourceRect.Left, sourceRect.Top);
        SizeF destSize = new SizeF(sourceRect.Width, sourceRect.Height);
        EmbeddedImage img = new EmbeddedImage(destLoc, destSize, image);
        path.Add(img);
        path.SetTransform(drawer.GetState().Transform().Clone());
        // Prepending makes the supplied matrix act before the state transform.
        path.GetDocument().Multiply(matrix, MatrixOrder.Prepend);
        currentGroup.Add(path);
    }

    private void AddGeometry(ShapeGeometry path, bool drawLine, bool fillPath)
    {
        AddGeometry(path, drawLine, fillPath, false);
    }

    /// <summary>
    /// drawLine and fillPath pick up the state's line style and fill, and a false flag leaves that
    /// part null. combinePath matters only when a fill is present, and then it replaces the fill
    /// with a solid fill of the primary fill type.
    /// </summary>
    private void AddGeometry(ShapeGeometry path, bool drawLine, bool fillPath, bool combinePath)
    {
        TextLayoutState state = drawer.GetState();
        LineStyle2 bw = drawLine ? state.GetLineStyle() : null;
        MarkupNode bb = fillPath ? state.GetFill() : null;

        if (combinePath && bb != null)
            bb = new SolidFillShape(state.PrimaryFillType());

        AddGeometry(path, bw, bb);
    }

    private void AddGeometry(ShapeGeometry path, LineStyle2 bw, MarkupNode bb)
    {
        // A shape with neither stroke nor fill is not recorded, so passing two false flags adds
        // nothing.
        if (bw == null && bb == null)
            return;

        path.SetOwner(bw);
        path.SetGeometryTarget(bb);

        TextLayoutState state = drawer.GetState();
        // Fill mode and transform are read from the state at the moment the shape is added.
        path.SetFillMode(ShapeDrawer2.ToFillMode(state.GetFillMode()));
        path.SetTransform(state.Transform().Clone());
        currentGroup.Add(path);
    }

    internal override void DrawStyle(FillMode2 style)
    {
        // Acts only on a pending clipping path, and applies the fill mode from the drawer state.
        if (!isClippingPath)
            return;

        clippingPath.SetFillMode(ShapeDrawer2.ToFillMode(drawer.GetState().GetFillMode()));
    }

    /// <summary>
    /// Builds a rectangle from the text's location and size and fills it solid with the primary
    /// fill type. It takes the text's transform plus a prepended vertical shift of minus the
    /// ascent.
    /// </summary>
    private void AddTextBounds(TextShape path)
    {
        RectangleF rect = new RectangleF(path.GetLocation(), path.GetSize());
        ShapeGeometry rec = ShapeGeometry.FromRectangle(rect);
        rec.SetGeometryTarget(new SolidFillShape(drawer.GetState().PrimaryFillType()));
        rec.SetTransform(path.GetDocument().Clone());
        rec.GetDocument().Translate(0, -path.GetTextStyle().GetAscent(), MatrixOrder.Prepend);
        currentGroup.Add(rec);
    }

    internal Drawing2 GetRootGroup()
    {
        return root;
    }

    private void EnsureFigure()
    {
        if (currentFigure == null)
            currentFigure = new GeometryPath();
    }

    /// <summary>
    /// Finishes any open figure, passing true to Closed.
    /// </summary>
    internal override void EndGroup()
    {
        SetClipping(true);
    }

    /// <summary>
    /// Enters clipping mode with an empty path; any path still held in clippingPath is replaced.
    /// </summary>
    internal override void Restore()
    {
        isClippingPath = true;
        clippingPath = new ShapeGeometry();
    }

    /// <summary>
    /// The open figure is finished with false. The transform is set before the flag is cleared,
    /// because ApplyClipTransform acts only while isClippingPath is true.
    /// </summary>
    internal override void BeginGroup()
    {
        SetClipping(false);
        ApplyClipTransform();
        isClippingPath = false;
    }

    internal override void UpdateClipTransform()
    {
        ApplyClipTransform();
    }

    private void ApplyClipTransform()
    {
        // Only the first call after Restore sets the transform; once the path has one, later calls
        // leave it alone.
        if (isClippingPath && clippingPath.GetDocument() == null)
        {
            clippingPath.SetTransform(drawer.GetState().Transform().Clone());
        }
    }

    public override void SetClipping(bool join)
    {
        // With no open figure this does nothing, so a second call in a row does not add another
        // figure.
        if (currentFigure == null)
            return;

        currentFigure.Closed(join);
        clippingPath.Add(currentFigure);
        currentFigure = null;
    }

    internal override void BeginPath()
    {
        MarkupNode bb = drawer.GetState().GetFill();
        // Both a pending path and a state fill are required; otherwise the path stays pending.
        if (clippingPath == null || bb == null)
            return;

        SetClipping(true);
        clippingPath.SetGeometryTarget(bb);
        CommitClippingPath();
    }

    internal override void EndPath()
    {
        LineStyle2 bw = drawer.GetState().GetLineStyle();
        if (clippingPath == null || bw == null)
            return;

        SetClipping(false);
        clippingPath.SetOwner(bw);
        CommitClippingPath();
    }

    internal override void ClosePath()
    {
        MarkupNode bb = drawer.GetState().GetFill();
        LineStyle2 bw = drawer.GetState().GetLineStyle();

        // Goes ahead if either fill or line style exists, and sets the missing one as null.
        if (clippingPath == null || (bb == null && bw == null))
            return;

        SetClipping(false);
        clippingPath.SetGeometryTarget(bb);
        clippingPath.SetOwner(bw);
        CommitClippingPath();
    }

    /// <summary>
    /// Afterwards clippingPath is null, so later path-ending calls do nothing until Restore creates
    /// a new path.
    /// </summary>
    private void CommitClippingPath()
    {
        currentGroup.Add(clippingPath);
        clippingPath = null;
    }

    /// <summary>
    /// Rather than adding the path as a shape, this makes it the clip of the current group.
    /// </summary>
    internal override void DrawShape(ShapeInfo shape)
    {
        if (clippingPath == null)
            return;

        SetClipping(true);
        SetGroupClip(clippingPath);
        clippingPath = null;
    }

    /// <summary>
    /// Opens a nested group under the current one and saves the parent for PopGroup.
    /// </summary>
    internal override void Flush()
    {
        groupStack.Push(currentGroup);
        Drawing2 group = new Drawing2();
        currentGroup.Add(group);
        currentGroup = group;
    }

    internal override void Clip(RectangleF rect)
    {
        // End first clips the current group with the old region and opens a sibling group, so the
        // changed region affects only shapes recorded afterwards.
        End();
        drawer.GetState().ClipRegion().Intersect(rect);
    }

    internal override void ClipOut(RectangleF rect)
    {
        End();
        drawer.GetState().ClipRegion().Exclude(rect);
    }

    internal override void End()
    {
        ApplyStateClip();
        StartSiblingGroup();
    }

    /// <summary>
    /// The nested group receives the state clip before control returns to its parent.
    /// </summary>
    internal override void PopGroup()
    {
        ApplyStateClip();
        currentGroup = (Drawing2)groupStack.Pop();
    }

    private void SetGroupClip(ShapeGeometry path)
    {
        // A transformed clip has its transform folded in through ApplyTransform and then cleared
        // before it becomes the group's clip.
        if (path.GetDocument() != null)
        {
            path.ApplyTransform(path.GetDocument());
            path.SetTransform(null);
        }
        currentGroup.SetClip(path);
    }

    private void ApplyStateClip()
    {
        TextLayoutState state = drawer.GetState();
        // The state's clip region is applied only when the group's GetFormat() is null or has a
        // count of zero; RegionSerializer.WriteRegion converts the region into geometry.
        if (state.HasClipRegion() && (currentGroup.GetFormat() == null || currentGroup.GetFormat().Count() == 0))
        {
            ShapeGeometry ntcl = RegionSerializer.WriteRegion(state.ClipRegion());
            SetGroupClip(ntcl);
        }
    }

    private void StartSiblingGroup()
    {
        Drawing2 ntcl = new Drawing2();
        // The sibling takes the current group's transform and is attached to the current group's
        // owner. With no owner it still becomes currentGroup, but it is not attached.
        ShapeCollection3 owner = currentGroup.GetOwner();
        ntcl.SetTransform(currentGroup.GetDocument());
        if (owner != null)
            owner.Add2(ntcl);
        currentGroup = ntcl;
    }
}
