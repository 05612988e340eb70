/*
 * Builds an Aspose.Diagram document from a CanvasTransform shape tree and can save it to a file
 * chosen by extension. Convert and ExportTo store the canvas in a shared field, clear the
 * diagram's pages, and create one page sized from the canvas. They then walk the shape list,
 * sending each shape to a drawing method by its kind; groups are walked again onto the same page.
 * Every drawing method scales canvas coordinates by 0.01 and flips Y against the page height, so
 * the page must exist before any shape is drawn. Static helpers at the end compute a polygon's
 * centroid or bounding-box centre apart from the export.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using Aspose.Diagram;

/// <summary>
/// Converts a CanvasTransform shape tree to a Diagram.
/// </summary>
internal sealed class DiagramExporter2
{
    /// <summary>
    /// Canvas of the conversion in progress, set by Convert or ExportTo before AddShapes runs;
    /// every drawing method uses it to scale points and rectangles, so calling them before it is
    /// set fails.
    /// </summary>
    private CanvasTransform transform = null;

    /// <summary>
    /// Constructor for DiagramExporter2.
    /// </summary>
    public DiagramExporter2()
    {
    }

    /// <summary>
    /// Converts a CanvasTransform to a new Diagram.
    /// </summary>
    /// <param name="canvas">The source canvas.</param>
    /// <returns>Converted Diagram.</returns>
    public Diagram Convert(CanvasTransform canvas)
    {
        // A null canvas gives null rather than an exception, unlike ExportTo, which throws.
        if (canvas == null)
        {
            return null;
        }

        // Stored before drawing because the Draw methods read the canvas through this field, not
        // through a parameter.
        transform = canvas;

        try
        {
            Diagram diagram = new Diagram();
            // Removes whatever pages the new Diagram starts with, so the page made by CreatePage
            // is the only one.
            diagram.Pages.Clear();

            // Create a default page
            Page page = this.CreatePage(diagram, canvas);
            this.AddShapes(canvas.Shapes2(), page);

            return diagram;
        }
        catch (Exception ex)
        {
            // Any failure while building is written to the console and turned into a null result,
            // so callers must check for null.
            Console.WriteLine(StringTable.GetString2(-231280612) + ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Converts a CanvasTransform into an existing Diagram.
    /// </summary>
    public void ExportTo(CanvasTransform canvas, Diagram diagram)
    {
        // Exceptions are passed on to the caller; a failure part way through can leave the target
        // diagram with its pages cleared and only some shapes drawn.
        if (canvas == null)
        {
            throw new ArgumentNullException(nameof(canvas));
        }

        // The catch only rethrows with "throw;", which keeps the original stack trace, so the
        // effect is the same as having no try block.
        try
        {
            transform = canvas;
            // Existing pages of the target diagram are removed before the single new page is
            // added.
            diagram.Pages.Clear();
            Page page = this.CreatePage(diagram, canvas);
            this.AddShapes(canvas.Shapes2(), page);
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Saves a Diagram to file.
    /// </summary>
    public bool SaveDiagram(Diagram diagram, string fileName)
    {
        // A null diagram or an empty name returns false without trying to write anything.
        if (diagram == null || string.IsNullOrEmpty(fileName))
        {
            return false;
        }

        try
        {
            // The format comes only from the file extension; an unknown or missing extension saves
            // as Vsdx.
            SaveFileFormat format = this.GetSaveFormat(fileName);
            diagram.Save(fileName, format);
            return true;
        }
        catch (Exception ex)
        {
            // Save errors, such as an unwritable path, are logged and reported as false, not
            // thrown.
            Console.WriteLine(StringTable.GetString2(-231280389) + ex.Message);
            return false;
        }
    }

    /// <summary>
    /// Creates a page from the canvas.
    /// </summary>
    private Page CreatePage(Diagram diagram, CanvasTransform canvas)
    {
        Page page = new Page();
        page.Name = StringTable.GetString2(-231280422);

        // Canvas size is scaled by 0.01 and held to at least 1, e.g. a width of 850 gives 8.5 and
        // a width of 50 gives 0.5, which is raised to 1.
        double width = global::System.Math.Max(1d, canvas.PageWidth2() * 0.01);
        double height = global::System.Math.Max(1d, canvas.PageHeight2() * 0.01);

        // This page height is later read by every Draw method to turn canvas Y, which grows
        // downward, into page Y.
        page.PageSheet.PageProps.PageWidth.Value = width;
        page.PageSheet.PageProps.PageHeight.Value = height;

        diagram.Pages.Add(page);

        return page;
    }

    /// <summary>
    /// Converts shapes to page.
    /// </summary>
    private void AddShapes(List<IShapeInfo> shapes, Page page)
    {
        // A null or empty list, including an empty group, draws nothing.
        if (shapes == null || shapes.Count == 0)
        {
            return;
        }

        foreach (IShapeInfo shape in shapes)
        {
            // The cast in each case assumes the kind matches the concrete type; a mismatch throws
            // InvalidCastException, which Convert turns into null and ExportTo passes on.
            switch (shape.GetBorder())
            {
                case GeometryKind.RectangleShape:
                    this.DrawRectangle((BoundsRecord)shape, page);
                    break;
                case GeometryKind.OwalShape:
                    this.DrawOval((CircleGeometry)shape, page);
                    break;
                case GeometryKind.Roundrectshape:
                    this.DrawRoundRect((RoundRectGeometry)shape, page);
                    break;
                case GeometryKind.LineShape:
                    this.DrawLine((CornerRectangle)shape, page);
                    break;
                case GeometryKind.Polyline:
                    this.DrawPolyline((PolylineGeometry2)shape, page);
                    break;
                case GeometryKind.Polygone:
                    this.DrawPolygon((PolylineGeometry)shape, page);
                    break;
                case GeometryKind.Path:
                    this.DrawPath((PathGeometry)shape, page);
                    break;
                case GeometryKind.TextShape:
                    this.DrawText((LabelShape)shape, page);
                    break;
                // Group children are drawn straight onto the page with no enclosing group shape,
                // so nesting is flattened.
                case GeometryKind.GroupShape:
                    this.AddShapes(((ShapeGroup2)shape).Children(), page);
                    break;
            }
        }
    }

    /// <summary>
    /// Draws rectangle.
    /// </summary>
    private void DrawRectangle(BoundsRecord item, Page page)
    {
        // Example with page height 11 and scaled rect X=100, Y=200, W=300, H=100: left 1, top
        // 11-2=9, right 4, bottom 8.
        RectangleF rect = this.transform.ScaleRectangle(item.GetBounds());
        double left = rect.X * 0.01;
        double top = page.PageSheet.PageProps.PageHeight.Value - (rect.Y * 0.01);
        double right = left + (rect.Width * 0.01);
        double bottom = top - (rect.Height * 0.01);
        double width = rect.Width * 0.01;
        double height = rect.Height * 0.01;

        long id = page.DrawRectangle(left, top, right, bottom);
        Shape shape = page.Shapes.GetShape(id);
        // Style is applied before the rounding below, so the rounding written there replaces the
        // one ApplyStyle sets from the join style.
        this.ApplyStyle(shape, item.GetStyle());

        // Handle rounded corners
        if (item.Depth() > 0 || item.Weight() > 0)
        {
            // Example: width 3, height 1, Depth 80, Weight 60 give rx 0.8, ry 0.6, and the
            // rounding is min(0.5, 0.6) = 0.5.
            double rx = item.Depth() * 0.01;
            double ry = item.Weight() * 0.01;

            // 圆度限制：不超过宽/高的50%的方形边（椭圆圆度不超过短边的50%）
            double maxRounding = global::System.Math.Min(
                global::System.Math.Min(width, height) / 2,
                global::System.Math.Min(rx, ry));

            shape.Line.Rounding.Value = maxRounding;
        }
    }

    /// <summary>
    /// Draws owal (ellipse).
    /// </summary>
    private void DrawOval(CircleGeometry item, Page page)
    {
        // Same bounds conversion as DrawRectangle: X scaled to the left edge, Y flipped against
        // page height for the top, and width and height subtracted for right and bottom.
        RectangleF rect = this.transform.ScaleRectangle(item.GetBounds());
        double left = rect.X * 0.01;
        double top = page.PageSheet.PageProps.PageHeight.Value - (rect.Y * 0.01);
        double right = left + (rect.Width * 0.01);
        double bottom = top - (rect.Height * 0.01);

        long id = page.DrawOwal(left, top, right, bottom);
        Shape shape = page.Shapes.GetShape(id);
        this.ApplyStyle(shape, item.GetStyle());
    }

    /// <summary>
    /// Draws round rect.
    /// </summary>
    private void DrawRoundRect(RoundRectGeometry item, Page page)
    {
        // Bounds are converted the same way as in DrawRectangle and DrawOval.
        RectangleF rect = this.transform.ScaleRectangle(item.GetBounds());
        double left = rect.X * 0.01;
        double top = page.PageSheet.PageProps.PageHeight.Value - (rect.Y * 0.01);
        double right = left + (rect.Width * 0.01);
        double bottom = top - (rect.Height * 0.01);

        // No corner rounding is set here, unlike DrawRectangle.
        long id = page.DrawOwal(left, top, right, bottom);
        Shape shape = page.Shapes.GetShape(id);
        this.ApplyStyle(shape, item.GetStyle());
    }

    /// <summary>
    /// Draws line.
    /// </summary>
    private void DrawLine(CornerRectangle item, Page page)
    {
        // Both end points are scaled by the canvas, then each is scaled by 0.01 and flipped
        // against the page height in the call below.
        PointF start = this.transform.ScalePoint(item.GetFirstPoint());
        PointF end = this.transform.ScalePoint(item.GetSecondPoint());

        page.DrawLine(
            start.X * 0.01,
            page.PageSheet.PageProps.PageHeight.Value - (start.Y * 0.01),
            end.X * 0.01,
            page.PageSheet.PageProps.PageHeight.Value - (end.Y * 0.01));

        // The shape id from DrawLine is not used; the new line is taken as the last shape in the
        // page's collection.
        Shape shape = page.Shapes[page.Shapes.Count - 1];
        this.ApplyStyle(shape, item.GetStyle());
    }

    /// <summary>
    /// Draws polyline.
    /// </summary>
    private void DrawPolyline(PolylineGeometry2 item, Page page)
    {
        // Fewer than two points cannot form a line, so nothing is drawn and no shape is added.
        List<PointF> points = this.transform.ScalePoints(item.GetTransformedPoints());
        if (points.Count < 2)
        {
            return;
        }

        // Coordinates are packed as x0, y0, x1, y1, and so on; three points give six entries.
        double[] coords = new double[points.Count * 2];
        int idx = 0;
        foreach (PointF point in points)
        {
            // Each value passes through float before it is stored in the double array.
            float x = (float)(point.X * 0.01);
            float y = (float)(page.PageSheet.PageProps.PageHeight.Value - (point.Y * 0.01));
            coords[idx++] = x;
            coords[idx++] = y;
        }

        page.DrawPolyline(coords);

        // As in DrawLine, the polyline just drawn is taken to be the last shape on the page.
        Shape shape = page.Shapes[page.Shapes.Count - 1];
        this.ApplyStyle(shape, item.GetStyle());
    }

    /// <summary>
    /// Draws polygon.
    /// </summary>
    private void DrawPolygon(PolylineGeometry item, Page page)
    {
        List<PointF> points = this.transform.ScalePoints(item.ClonePoints());
        // A polygon needs at least three points; smaller lists are skipped.
        if (points.Count < 3)
        {
            return;
        }

        // Two extra slots hold a copy of the first point so the outline ends where it began; four
        // points give ten entries.
        double[] coords = new double[points.Count * 2 + 2];
        int idx = 0;
        foreach (PointF point in points)
        {
            float x = (float)(point.X * 0.01);
            float y = (float)(page.PageSheet.PageProps.PageHeight.Value - (point.Y * 0.01));
            coords[idx++] = x;
            coords[idx++] = y;
        }
        // idx equals points.Count * 2 here, so these two writes fill exactly the extra slots.
        coords[idx++] = coords[0];
        coords[idx++] = coords[1];

        page.DrawPolyline(coords);

        Shape shape = page.Shapes[page.Shapes.Count - 1];
        this.ApplyStyle(shape, item.GetStyle());
    }

    /// <summary>
    /// Draws Bezier path.
    /// </summary>
    private void DrawPath(PathGeometry item, Page page)
    {
        // Create shape for path
        Shape shape = new Shape();
        // The path is built as a custom shape with its own geometry sections instead of through a
        // page drawing call.
        shape.Type = TypeValue.Shape;
        shape.Name = StringTable.GetString2(-231280477);

        RectangleF rect = this.transform.ScaleRectangle(item.GetBounds());
        double left = rect.X * 0.01;
        // Bottom edge in page units: the flipped Y of the rectangle's lower side, i.e. Y plus
        // height in canvas terms.
        double bottom = page.PageSheet.PageProps.PageHeight.Value - ((rect.Y + rect.Height) * 0.01);
        // The pin is the centre of the bounding box in page coordinates, and the local pin is half
        // the size, so the shape's own origin falls on its bottom-left corner.
        double pinX = left + (rect.Width * 0.01 / 2);
        double pinY = bottom + (rect.Height * 0.01 / 2);

        shape.XForm.PinX.Value = pinX;
        shape.XForm.PinY.Value = pinY;
        shape.XForm.LocPinX.Value = (rect.Width * 0.01 / 2);
        shape.XForm.LocPinY.Value = (rect.Height * 0.01 / 2);
        shape.XForm.Width.Value = rect.Width * 0.01;
        shape.XForm.Height.Value = rect.Height * 0.01;

        // Calculate offsets for path commands
        double locPinX = shape.XForm.LocPinX.Value;
        double locPinY = shape.XForm.LocPinY.Value;
        // The offset works out to the page position of the bottom-left corner. Example: left 1,
        // bottom 2, size 2x4 gives pin (2,4), local pin (1,2) and offset (1,2), so page point
        // (1.5,3) becomes local (0.5,1).
        double offsetX = pinX - locPinX;
        double offsetY = pinY - locPinY;

        // Convert path commands
        List<PointF> pathPoints = new List<PointF>();

        // Each point goes through the item's own transform first, then the canvas scaling, before
        // being made local to the shape.
        foreach (PointF pt in item.GetPoints())
        {
            PointF convertedPt = this.transform.ScalePoint(
                item.TransformPoint(pt));
            float x = (float)(convertedPt.X * 0.01 - offsetX);
            float y = (float)(page.PageSheet.PageProps.PageHeight.Value - (convertedPt.Y * 0.01) - offsetY);
            pathPoints.Add(new PointF(x, y));
        }

        if (pathPoints.Count > 0)
        {
            // Figure start indices split the path into sub-polylines.
            List<List<PointF>> figures = this.SplitFigures(pathPoints, item.GetFigureStarts());

            foreach (List<PointF> figure in figures)
            {
                if (figure.Count == 0)
                {
                    continue;
                }

                // Each figure gets its own geometry section, whose IX is its position in the
                // shape's Geoms collection.
                Geom geometry = new Geom();
                shape.Geoms.Add(geometry);
                geometry.IX = shape.Geoms.Count - 1;

                CoordinateCollection coords = geometry.CoordinateCol;

                // NoFill follows StrokeColor and NoLine follows FillColor, the same mapping
                // ApplyStyle uses for fill and line.
                geometry.NoFill.Value = item.GetStyle().StrokeColor() == Color.Transparent ? BOOL.True : BOOL.False;

                geometry.NoLine.Value = item.GetStyle().FillColor() == Color.Transparent ? BOOL.True : BOOL.False;

                // MoveTo first point
                MoveTo moveTo = new MoveTo();
                moveTo.X.Value = figure[0].X;
                moveTo.Y.Value = figure[0].Y;
                coords.Add(moveTo);

                // LineTo subsequent points
                for (int i = 1; i < figure.Count; i++)
                {
                    LineTo lineTo = new LineTo();
                    lineTo.X.Value = figure[i].X;
                    lineTo.Y.Value = figure[i].Y;
                    coords.Add(lineTo);
                }

                // Close path to first point
                if (item.IsAutoClose() && figure.Count > 2)
                {
                    LineTo closeTo = new LineTo();
                    closeTo.X.Value = moveTo.X.Value;
                    closeTo.Y.Value = moveTo.Y.Value;
                    coords.Add(closeTo);
                }
            }
        }

        // Style is set before the shape is added to the page.
        this.ApplyStyle(shape, item.GetStyle());
        page.Shapes.Add(shape);
    }

    /// <summary>
    /// Writes path commands (MoveTo / LineTo) into a coordinate collection,
    /// starting a new MoveTo at given subpath boundaries.
    /// </summary>
    private void WriteCoordinates(CoordinateCollection coords, List<PointF> points, bool autoClose, List<int> boundaries)
    {
        // Boundaries go into a set, so duplicates collapse and lookups in the loop are constant
        // time.
        HashSet<int> boundarySet = new HashSet<int>();
        if (boundaries != null)
        {
            foreach (int b in boundaries)
            {
                boundarySet.Add(b);
            }
        }

        // Requires at least one point; an empty list throws when indexing.
        PointF firstPt = points[0];
        MoveTo firstMove = new MoveTo();
        firstMove.X.Value = firstPt.X;
        firstMove.Y.Value = firstPt.Y;
        coords.Add(firstMove);

        PointF last = firstPt;

        for (int i = 1; i < points.Count; i++)
        {
            PointF pt = points[i];

            // A boundary index starts a new subpath with MoveTo, and last is updated only here, so
            // last always holds the start of the current subpath.
            if (boundarySet.Contains(i))
            {
                MoveTo moveTo = new MoveTo();
                moveTo.X.Value = pt.X;
                moveTo.Y.Value = pt.Y;
                coords.Add(moveTo);
                last = pt;
            }
            else
            {
                LineTo lineTo = new LineTo();
                lineTo.X.Value = pt.X;
                lineTo.Y.Value = pt.Y;
                coords.Add(lineTo);
            }
        }

        // The closing LineTo goes to the start of the most recent subpath; with boundaries {3} and
        // six points it returns to point 3, not point 0.
        if (autoClose && points.Count > 2)
        {
            LineTo closeTo = new LineTo();
            closeTo.X.Value = last.X;
            closeTo.Y.Value = last.Y;
            coords.Add(closeTo);
        }
    }

    /// <summary>
    /// Splits point list into sub-polylines, breaking at figure boundaries.
    /// Each sub-polyline retains the MoveTo start plus any points until the next
    /// boundary. The boundary point itself belongs to the new sub-polyline.
    /// </summary>
    private List<List<PointF>> SplitFigures(List<PointF> points, List<int> boundaries)
    {
        List<List<PointF>> figures = new List<List<PointF>>();

        // Null or empty input gives an empty list, which is why DrawPath checks its point count
        // first.
        if (points == null || points.Count == 0)
        {
            return figures;
        }

        HashSet<int> boundarySet = new HashSet<int>();
        if (boundaries != null)
        {
            foreach (int b in boundaries)
            {
                boundarySet.Add(b);
            }
        }

        List<PointF> current = new List<PointF>();
        current.Add(points[0]);

        // The loop starts at 1, so a boundary of 0 never opens an empty figure. Example: six
        // points with boundaries {0, 3, 9} give [p0,p1,p2] and [p3,p4,p5]; 9 is out of range and
        // ignored.
        for (int i = 1; i < points.Count; i++)
        {
            if (boundarySet.Contains(i))
            {
                // Every figure added holds at least one point, because current always gets a point
                // before it can be closed.
                figures.Add(current);
                current = new List<PointF>();
            }
            current.Add(points[i]);
        }

        figures.Add(current);

        return figures;
    }

    /// <summary>
    /// Draws text shape.
    /// </summary>
    private void DrawText(LabelShape item, Page page)
    {
        RectangleF rect = this.transform.ScaleRectangle(item.GetBounds());
        double left = rect.X * 0.01;
        // Same centre-pin calculation as DrawPath: the flipped lower edge plus half the height
        // gives the vertical centre.
        double bottom = page.PageSheet.PageProps.PageHeight.Value - ((rect.Y + rect.Height) * 0.01);
        double pinX = left + (rect.Width * 0.01 / 2);
        double pinY = bottom + (rect.Height * 0.01 / 2);

        Shape shape = page.AddText(pinX, pinY, rect.Width * 0.01, rect.Height * 0.01, item.GetText());

        // Apply font styling
        if (shape.Chars.Count == 0)
        {
            shape.Chars.Add(new Aspose.Diagram.Char());
        }

        if (!string.IsNullOrEmpty(item.GetStyle().FontName()))
        {
            shape.Chars[0].FontName.Value = item.GetStyle().FontName();
        }

        // A size of zero or less leaves the default font size; other sizes are scaled by 0.01 like
        // all lengths.
        if (item.GetStyle().FontSize() > 0)
        {
            shape.Chars[0].Size.Value = item.GetStyle().FontSize() * 0.01;
        }

        // Bold, italic and underline flags are combined bit by bit; if none is set, the character
        // style is left unchanged.
        StyleValue styleValue = 0;
        if ((item.GetStyle().FontStyle() & FontStyle.Bold) == FontStyle.Bold)
        {
            styleValue |= Aspose.Diagram.StyleValue.Bold;
        }
        if ((item.GetStyle().FontStyle() & FontStyle.Italic) == FontStyle.Italic)
        {
            styleValue |= Aspose.Diagram.StyleValue.Italic;
        }
        if ((item.GetStyle().FontStyle() & FontStyle.Underline) == FontStyle.Underline)
        {
            styleValue |= Aspose.Diagram.StyleValue.Underline;
        }

        if (styleValue != 0)
        {
            shape.Chars[0].Style.Value = styleValue;
        }

        // Text colour comes from StrokeColor, the same colour ApplyStyle uses for fill.
        if (item.GetStyle().StrokeColor() != Color.Transparent)
        {
            shape.Chars[0].Color.Value = DiagramValueConverter.FormatHtmlColor(item.GetStyle().StrokeColor());
        }

        // Apply paragraph alignment
        if (shape.Paras.Count == 0)
        {
            shape.Paras.Add(new Para());
        }

        // Only Center and Right are mapped on their own; every other pattern value gives left
        // alignment.
        switch (item.GetStyle().Pattern())
        {
            case FontKind.Center:
                shape.Paras[0].HorzAlign.Value = Aspose.Diagram.HorzAlignValue.Center;
                break;
            case FontKind.Right:
                shape.Paras[0].HorzAlign.Value = HorzAlignValue.RightAlign;
                break;
            default:
                shape.Paras[0].HorzAlign.Value = Aspose.Diagram.HorzAlignValue.LeftAlign;
                break;
        }
        // Runs last, so the text shape also gets the shared fill and line settings.
        this.ApplyStyle(shape, item.GetStyle());
    }

    /// <summary>
    /// Applies fill and line properties from the drawing style.
    /// </summary>
    private void ApplyStyle(Shape shape, IDrawingStyle style)
    {
        // Missing shape or style leaves the shape with its default formatting.
        if (shape == null || style == null)
        {
            return;
        }

        // Fill
        if (style.StrokeColor() != Color.Transparent)
        {
            shape.Fill.FillForegnd.Value = DiagramValueConverter.FormatHtmlColor(style.StrokeColor());
            shape.Fill.FillPattern.Value = 1; // Solid
        }
        else
        {
            shape.Fill.FillPattern.Value = 0; // No fill
        }

        // Line
        if (style.FillColor() != Color.Transparent)
        {
            // Line weight is StrokeWidth scaled by 0.01, e.g. 200 gives 2.
            shape.Line.LineColor.Value = DiagramValueConverter.FormatHtmlColor(style.FillColor());
            shape.Line.LineWeight.Value = style.StrokeWidth() * 0.01;

            shape.Line.LinePattern.Value = LinePatternValue.Solid;

            // Square and Round caps set LineCap to true; the join switch below writes LineCap
            // again, so the value it sets is the one kept.
            switch (style.CapStyle())
            {
                case System.Drawing.Drawing2D.LineCap.Square:
                case System.Drawing.Drawing2D.LineCap.Round:
                    shape.Line.LineCap.Value = BOOL.True;
                    break;
                default:
                    shape.Line.LineCap.Value = BOOL.False;
                    break;
            }

            switch (style.JoinStyle())
            {
                case System.Drawing.Drawing2D.LineJoin.Round:
                    shape.Line.LineCap.Value = BOOL.True;
                    // A round join sets rounding to half the line weight, e.g. weight 2 gives
                    // rounding 1.
                    shape.Line.Rounding.Value = shape.Line.LineWeight.Value * 0.5;
                    break;
                case System.Drawing.Drawing2D.LineJoin.Bevel:
                    shape.Line.LineCap.Value = BOOL.False;
                    shape.Line.Rounding.Value = 0;
                    break;
                default: // Miter
                    shape.Line.LineCap.Value = BOOL.True;
                    shape.Line.Rounding.Value = 0;
                    break;
            }
        }
        else
        {
            shape.Line.LinePattern.Value = Aspose.Diagram.LinePatternValue.None;
        }

        // Dash pattern
        if (style.FillColor() != Color.Transparent && style.DashPattern() != null)
        {
            shape.Line.LinePattern.Value = LinePatternValue.Dash;
        }
    }

    /// <summary>
    /// Gets save format from file extension.
    /// </summary>
    private SaveFileFormat GetSaveFormat(string fileName)
    {
        // GetExtension returns the extension with its leading dot, or an empty string if there is
        // none; it is lower-cased so the checks ignore case.
        string ext = Path.GetExtension(fileName).ToLower();

        // Checks run in order and the first match wins; two table entries both map to Jpeg.
        if (ext == StringTable.GetString2(-231454494))
            return SaveFileFormat.Vsd;
        if (ext == StringTable.GetString2(-231452194))
            return SaveFileFormat.Vsdx;
        if (ext == StringTable.GetString2(-231454543))
            return SaveFileFormat.Vssx;
        if (ext == StringTable.GetString2(-231454531))
            return SaveFileFormat.Vstx;
        if (ext == StringTable.GetString2(-231442923))
            return SaveFileFormat.Pdf;
        if (ext == StringTable.GetString2(-231454901))
            return SaveFileFormat.Svg;
        if (ext == StringTable.GetString2(-231377749))
            return SaveFileFormat.Png;
        if (ext == StringTable.GetString2(-231388265) || ext == StringTable.GetString2(-231377705))
            return SaveFileFormat.Jpeg;
        if (ext == StringTable.GetString2(-231377788))
            return SaveFileFormat.Bmp;
        if (ext == StringTable.GetString2(-231443187))
            return SaveFileFormat.Tiff;
        if (ext == StringTable.GetString2(-231377730))
            return SaveFileFormat.Emf;
        if (ext == StringTable.GetString2(-231443199))
            return SaveFileFormat.Xps;
        if (ext == StringTable.GetString2(-231377761))
            return SaveFileFormat.Gif;
        if (ext == StringTable.GetString2(-231454551))
            return SaveFileFormat.Html;
        if (ext == StringTable.GetString2(-231280462))
            return SaveFileFormat.Swf;
        if (ext == StringTable.GetString2(-231291668))
            return SaveFileFormat.Xaml;
        if (ext == StringTable.GetString2(-231454587))
            return SaveFileFormat.Vsdm;
        if (ext == StringTable.GetString2(-231454867))
            return SaveFileFormat.Vssm;
        if (ext == StringTable.GetString2(-231454567))
            return SaveFileFormat.Vstm;
        if (ext == StringTable.GetString2(-231442712))
            return SaveFileFormat.Csv;
        if (ext == StringTable.GetString2(-231454475))
            return SaveFileFormat.Vss;
        if (ext == StringTable.GetString2(-231454520))
            return SaveFileFormat.Vst;
        if (ext == StringTable.GetString2(-231454719))
            return SaveFileFormat.Vdx;
        if (ext == StringTable.GetString2(-231454700))
            return SaveFileFormat.Vsx;
        if (ext == StringTable.GetString2(-231454481))
            return SaveFileFormat.Vtx;

        // Default
        return SaveFileFormat.Vsdx;
    }

    public static PointF Centroid(List<PointF> polygon, bool useBoundsCenter)
    {
        // Null and empty lists are rejected with exceptions, while a single point is returned
        // unchanged because it has no area or extent.
        if (polygon == null)
        {
            throw new ArgumentNullException(StringTable.GetString2(-231280507), StringTable.GetString2(-231280488));
        }
        if (polygon.Count == 0)
        {
            throw new ArgumentException(StringTable.GetString2(-231280776), StringTable.GetString2(-231280807));
        }
        if (polygon.Count == 1)
        {
            return polygon[0];
        }

        // useBoundsCenter picks the bounding-box centre, which is cheap and always defined, over
        // the area-weighted centroid, which needs a non-zero area.
        return useBoundsCenter ? GetBoundsCenter(polygon) : GetPolygonCentroid(polygon);
    }

    /// <summary>
    /// Example: points (0,0), (4,0) and (4,2) give X from 0 to 4 and Y from 0 to 2, so the centre
    /// is (2,1).
    /// </summary>
    private static PointF GetBoundsCenter(List<PointF> polygon)
    {
        float minX = polygon[0].X;
        float maxX = polygon[0].X;
        float minY = polygon[0].Y;
        float maxY = polygon[0].Y;
        for (int i = 1; i < polygon.Count; i++)
        {
            PointF point = polygon[i];
            minX = global::System.Math.Min(minX, point.X);
            maxX = global::System.Math.Max(maxX, point.X);
            minY = global::System.Math.Min(minY, point.Y);
            maxY = global::System.Math.Max(maxY, point.Y);
        }
        float x = (minX + maxX) / 2;
        float y = (minY + maxY) / 2;
        return new PointF(x, y);
    }

    private static PointF GetPolygonCentroid(List<PointF> polygon)
    {
        // Works on a copy, so closing the ring never changes the caller's list.
        List<PointF> closedPolygon = new List<PointF>(polygon);
        if (!IsClosed(closedPolygon))
        {
            closedPolygon.Add(closedPolygon[0]);
        }

        float signedArea = 0;
        float cx = 0;
        float cy = 0;
        int n = closedPolygon.Count;

        // Shoelace sums over each edge. Example square (0,0),(2,0),(2,2),(0,2): the cross terms 0,
        // 4, 4, 0 give area 4, and cx = 24/(6*4) = 1, cy = 1.
        for (int i = 0; i < n - 1; i++)
        {
            PointF p1 = closedPolygon[i];
            PointF p2 = closedPolygon[i + 1];
            float cross = p1.X * p2.Y - p2.X * p1.Y;
            signedArea += cross;
            cx += (p1.X + p2.X) * cross;
            cy += (p1.Y + p2.Y) * cross;
        }

        // Clockwise order gives a negative area, but the sums flip sign too, so the centroid is
        // unchanged. Points on one line give zero area, and float division then yields NaN or
        // infinity instead of an exception.
        signedArea = signedArea / 2f;
        cx /= 6 * signedArea;
        cy /= 6 * signedArea;

        return new PointF(cx, cy);
    }

    private static bool IsClosed(List<PointF> polygon)
    {
        // One point cannot be both first and last of a ring, so it counts as open.
        if (polygon.Count < 2)
        {
            return false;
        }

        PointF first = polygon[0];
        PointF last = polygon[polygon.Count - 1];
        // End points are equal if both axes differ by less than 0.0001, which absorbs small float
        // rounding.
        return global::System.Math.Abs(first.X - last.X) < 0.0001f
            && global::System.Math.Abs(first.Y - last.Y) < 0.0001f;
    }
}
