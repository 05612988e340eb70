/// <summary>
/// Renders diagram pages, or a single shape, into PageSetup objects built from nested Drawing2
/// layers, each carrying its own transform. The constructor copies the needed SaveOptions values
/// into fields. RenderPage or RenderShape then sets the inherited scale from the page's drawing and
/// page scales, sizes the PageSetup and fills it. DrawPageShapes walks a page, drawing its
/// background page first, and sends each shape to DrawShape. DrawShape picks the order of child
/// shapes, geometry, foreign image and text from the display mode, and recurses through
/// AddChildShape. The scale, the current page and the bookmark table are instance state shared by
/// all these calls, so calls on one instance must not overlap.
/// </summary>
internal sealed class DiagramPageRenderer : UnitConverter
{
    /// <summary>
    /// Source document. RenderPageByIndex indexes its Pages, and the result of adjp(adjm(), adjo())
    /// decides whether a watermark layer is added.
    /// </summary>
    private Aspose.Diagram.Diagram diagram;

    /// <summary>
    /// Font name from SaveOptions.DefaultFont. It is passed to the text, header/footer and
    /// annotation renderers.
    /// </summary>
    private string defaultFont;

    /// <summary>
    /// Set by RenderPage or RenderShape. DrawPageShapes compares a page against it to tell the
    /// requested page from a background page, and DrawHeaderFooter and DrawAnnotations read it, so
    /// one of those two render calls must come first.
    /// </summary>
    private Aspose.Diagram.Page currentPage;

    /// <summary>
    /// Target output size. It stays null unless the options give a PageSize with both sides nonzero
    /// or SetPageSize is called. While set, it stretches each drawing and overrides the PageSetup
    /// size in RenderPage.
    /// </summary>
    private Aspose.Diagram.Saving.PageSize pageSize;

    /// <summary>
    /// Shapes from RenderingSaveOptions.Shapes. When this collection is non-empty it replaces the
    /// page's own shape list, but only while the current page is drawn, never its background page.
    /// </summary>
    private Aspose.Diagram.ShapeCollection selectedShapes;

    /// <summary>
    /// Filter rectangle compared directly with shape pins. It stays the default empty rectangle
    /// unless the options supply a non-empty Area. It is used only when no selected shapes apply.
    /// </summary>
    private System.Drawing.RectangleF area;

    /// <summary>
    /// When false, guide shapes are skipped in DrawPageShapes and AddChildShape.
    /// </summary>
    private bool exportGuideShapes;

    /// <summary>
    /// When true, annotations are drawn over the current page after its shapes.
    /// </summary>
    private bool exportComments;

    /// <summary>
    /// Holds the enum default until SetSaveFormat is called. IsRenderable only checks whether it
    /// equals Pdf.
    /// </summary>
    private Aspose.Diagram.SaveFileFormat saveFormat;

    /// <summary>
    /// Passed on to each TextShapeRenderer created in DrawText.
    /// </summary>
    private Aspose.Diagram.IWarningCallback warningCallback;

    /// <summary>
    /// Taken from options.afit(). When true, each top-level shape drawing on a page is tagged with
    /// an IndexedItem that carries page.aeos().
    /// </summary>
    private bool tagPageIndex;

    /// <summary>
    /// Used as a set of PdfBookmarkEntry keys whose values are always null. CollectBookmarks fills
    /// it and nothing here clears it. Re-adding the same entry only overwrites its key, so repeated
    /// page renders do not grow it with duplicates.
    /// </summary>
    private System.Collections.Hashtable bookmarks = new System.Collections.Hashtable();

    /// <summary>
    /// Root of the bookmark tree from RenderingSaveOptions.Bookmark, or null when there are no
    /// rendering options.
    /// </summary>
    private Aspose.Diagram.Saving.PdfBookmarkEntry rootBookmark;

    /// <summary>
    /// The base converter starts with a scale of 1.0. RenderPage and RenderShape overwrite that
    /// scale before anything is drawn.
    /// </summary>
    public DiagramPageRenderer(Aspose.Diagram.Diagram diagram, Aspose.Diagram.Saving.SaveOptions options) : base(options.__n87a046863a3b6b9b8d0d3a4f(), 1.0)
    {
        this.diagram = diagram;
        this.defaultFont = options.DefaultFont;
        // Only RenderingSaveOptions carry page size, shapes, area, guide, comment and bookmark
        // settings. For other option types those fields keep their defaults.
        Aspose.Diagram.Saving.RenderingSaveOptions renderingOptions = options is Aspose.Diagram.Saving.RenderingSaveOptions ? (Aspose.Diagram.Saving.RenderingSaveOptions)options : null;
        if ((renderingOptions == null ? false : renderingOptions.PageSize != null))
        {
            // The non-short-circuit OR is safe because both sides are plain comparisons. A size
            // such as 0 by 600 leaves pageSize null, so output keeps the page's natural size.
            if (!(renderingOptions.PageSize.Width == 0f | renderingOptions.PageSize.Height == 0f))
            {
                this.pageSize = renderingOptions.PageSize;
            }
        }
        if (renderingOptions != null)
        {
            // Copied even when null. DrawPageShapes treats null and empty the same way.
            this.selectedShapes = renderingOptions.Shapes;
            if (!renderingOptions.Area.IsEmpty)
            {
                this.area = renderingOptions.Area;
            }
            this.exportGuideShapes = renderingOptions.ExportGuideShapes;
            this.exportComments = renderingOptions.IsExportComments;
            this.rootBookmark = renderingOptions.Bookmark;
        }
        this.warningCallback = options.WarningCallback;
        // Read for every option type, unlike the rendering-only settings above.
        this.tagPageIndex = options.afit();
    }

    /// <summary>
    /// Overrides the constructor's choice. Passing null turns off the stretching done in
    /// RenderShape and DrawPageShapes.
    /// </summary>
    internal void SetPageSize(Aspose.Diagram.Saving.PageSize size)
    {
        this.pageSize = size;
    }

    /// <summary>
    /// A deleted shape is rejected before jf.frm is called. Otherwise the result of jf.frm decides,
    /// with a flag telling it whether the save format is Pdf.
    /// </summary>
    public bool IsRenderable(Aspose.Diagram.Shape shape, Aspose.Diagram.Page page)
    {
        return (shape.Del == Aspose.Diagram.BOOL.True ? false : jf.frm(shape, page, this.GetSaveFormat() == Aspose.Diagram.SaveFileFormat.Pdf));
    }

    internal Aspose.Diagram.SaveFileFormat GetSaveFormat()
    {
        return this.saveFormat;
    }

    internal void SetSaveFormat(Aspose.Diagram.SaveFileFormat format)
    {
        this.saveFormat = format;
    }

    public PageSetup RenderPageByIndex(int index)
    {
        // Only the upper bound is checked here. A negative index goes straight to the Pages
        // indexer.
        if (index >= this.diagram.Pages.Count)
        {
            // Builds the error text from a localized format string, with the requested index as
            // its only argument.
            string format = StringTable.GetString2(-231435544);
            string[] args = new string[1];
            args[0] = index.ToString();
            DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat(format, args));
        }
        return this.RenderPage(this.diagram.Pages[index]);
    }

    /// <summary>
    /// Produces a PageSetup sized to the shape's transformed bounding box, including its children's
    /// boxes, plus a margin. It sets currentPage to the shape's page, so header, footer and
    /// annotation calls afterwards refer to that page.
    /// </summary>
    public PageSetup RenderShape(Aspose.Diagram.Shape shape)
    {
        System.Drawing.PointF[] corners;
        PageSetup pageSetup;
        // Starting size in the shape's inherited transform units. The width is replaced below by
        // the larger of the shape width and the text block width when a text width is set.
        double width = shape.InheritXForm.Width.Value;
        double height = shape.InheritXForm.Height.Value;
        this.currentPage = shape.Page;
        if (this.currentPage != null)
        {
            // The scale is page scale divided by drawing scale. For example, page scale 1 and
            // drawing scale 4 give 0.25. Without a page the previous scale is kept.
            base.scale = 1 / this.currentPage.PageSheet.PageProps.DrawingScale.Value * this.currentPage.PageSheet.PageProps.PageScale.Value;
        }
        ShapeView view = new ShapeView(shape, shape.Page, false);
        TransformMatrix scaledTransform = view.GetScaledTransform((float)base.scale);
        // The result of afoc() times 72. It is added to both the width and the height of the
        // PageSetup below.
        double margin = shape.afoc() * 72;
        if ((shape.TextXForm == null ? false : !shape.TextXForm.TxtWidth.IsDefault))
        {
            width = (double)System.Math.Max(shape.XForm.Width.Value, shape.TextXForm.TxtWidth.Value);
            if (!shape.TextXForm.TxtPinX.IsDefault)
            {
                this.ToScaledLength(shape.TextXForm.TxtPinX.Value);
            }
            else if ((shape.MasterShape == null ? false : !shape.MasterShape.TextXForm.TxtPinX.IsDefault))
            {
                this.ToScaledLength(shape.MasterShape.TextXForm.TxtPinX.Value);
            }
        }
        float scaledWidth = this.ToScaledLength(width);
        float scaledHeight = this.ToScaledLength(height);
        // Without a page, the page size falls back to the shape's own scaled size, so the flip
        // below uses the shape height.
        float pageWidth = (this.currentPage == null ? scaledWidth : this.ToScaledLength(this.currentPage.PageSheet.PageProps.PageWidth.Value));
        float pageHeight = (this.currentPage == null ? scaledHeight : this.ToScaledLength(this.currentPage.PageSheet.PageProps.PageHeight.Value));
        Drawing2 drawing = new Drawing2();
        // Flips the y axis and moves the origin by pageHeight, since (x, y) maps to (x, pageHeight
        // - y) and y therefore grows upward as in page coordinates.
        drawing.acoq(new TransformMatrix(1f, 0f, 0f, -1f, 0f, pageHeight));
        // Derived from the scaled shape transform by ymm(), then followed by the flip just set, so
        // box corners land in output coordinates.
        TransformMatrix boundsTransform = scaledTransform.ymm();
        boundsTransform.yme(drawing.GetDocument(), System.Drawing.Drawing2D.MatrixOrder.Append);
        // The box starts as the shape's own scaled size at the origin. ExpandChildBounds then only
        // widens it, using child or master-child boxes in shape-local coordinates.
        float minX = 0f;
        float minY = 0f;
        float maxX = scaledWidth;
        float maxY = scaledHeight;
        this.ExpandChildBounds(shape, new TransformMatrix(), ref minX, ref minY, ref maxX, ref maxY);
        System.Drawing.PointF[] points = new System.Drawing.PointF[4];
        points[0] = new System.Drawing.PointF(minX, minY);
        points[1] = new System.Drawing.PointF(maxX, minY);
        points[2] = new System.Drawing.PointF(maxX, maxY);
        points[3] = new System.Drawing.PointF(minX, maxY);
        corners = points;
        boundsTransform.yme(corners);
        float left = corners[0].X;
        float right = corners[0].X;
        float top = corners[0].Y;
        float bottom = corners[0].Y;
        System.Drawing.PointF[] cornerList = corners;
        // Takes the axis-aligned extent of the four transformed corners. For example, corners
        // (10,50), (110,50), (110,-20) and (10,-20) give left 10, right 110, top -20 and bottom
        // 50.
        for (int i = 0; i < cornerList.Length; i++)
        {
            System.Drawing.PointF corner = cornerList[i];
            left = System.Math.Min(left, corner.X);
            right = System.Math.Max(right, corner.X);
            top = System.Math.Min(top, corner.Y);
            bottom = System.Math.Max(bottom, corner.Y);
        }
        // With these offsets the flip maps x = left to 0 and folds in pageHeight - top, so the
        // box's edges sit at the origin instead of the shape's place on the page.
        float offsetX = -left;
        float offsetY = -top + pageHeight;
        drawing.acoq(new TransformMatrix(1f, 0f, 0f, -1f, offsetX, offsetY));
        // Abs keeps the size positive whatever the sign of the extents. Continuing the example
        // with a margin of 0, the page is 100 by 70.
        pageSetup = new PageSetup(System.Math.Abs(right - left + (float)margin), System.Math.Abs(bottom - top + (float)margin));
        // A deleted shape still yields a sized PageSetup, but with an empty drawing.
        if (shape.Del != Aspose.Diagram.BOOL.True)
        {
            Drawing2 shapeDrawing = new Drawing2();
            shapeDrawing.acoq(view.GetShape());
            // The shadow drawing is added to shapeDrawing before the shape itself. It carries the
            // shadow view's page transform.
            if (view.HasShadow())
            {
                Drawing2 shadowDrawing = new Drawing2();
                ShapeView shadowView = new ShapeView(shape, shape.Page, true);
                this.DrawShape(shadowDrawing, shadowView, false);
                shadowDrawing.acoq(shadowView.GetPageTransform());
                shapeDrawing.Add2(shadowDrawing);
            }
            this.DrawShape(shapeDrawing, view, false);
            drawing.Add2(shapeDrawing);
        }
        float drawingScale = (float)this.scale;
        float scaleX = 1f;
        float scaleY = 1f;
        // Stretches the drawing to the requested size. For example, a natural width of 200 and a
        // pageSize width of 400 give scaleX 2. The drawing is also shifted vertically by the
        // difference between the natural and the target height.
        if (this.pageSize != null)
        {
            scaleX = this.pageSize.Width / pageSetup.GetWidth();
            scaleY = this.pageSize.Height / pageSetup.GetHeight();
            drawing.GetDocument().ymf(0f, pageSetup.GetHeight() - this.pageSize.Height);
        }
        // Combines the drawing scale, the stretch and the DPI ratio. For example, scale 0.25 with
        // no pageSize, a DPI of 192 and a screen DPI of 96 give a factor of 0.5 on both axes.
        drawing.GetDocument().yme(drawingScale * scaleX * this.GetDpi() / ImageFormatDetector.GetScreenDpi(), drawingScale * scaleY * this.GetDpi() / ImageFormatDetector.GetScreenDpi());
        pageSetup.Add2(drawing);
        if (this.diagram.adjp(this.diagram.adjm(), this.diagram.adjo()))
        {
            Drawing2 watermark = new Drawing2();
            pageSetup.Add2(watermark);
            string text = this.diagram.adjr(this.diagram.adjm(), this.diagram.adjo());
            // The font size grows with page height but never drops below 0.25. For example,
            // pageHeight 792 gives 0.275.
            float fontSize = System.Math.Max(0.25f, pageHeight / 2880f);
            TextMeasurer measurer = FontCatalog.GetInstance().MeasureFont(StringTable.GetString2(-231461047), fontSize, System.Drawing.FontStyle.Regular);
            System.Drawing.SizeF textSize = measurer.MeasureSize(text);
            // Each coordinate is half the leftover space after subtracting the measured text size
            // times 72, divided by 72, which centres the text on the page.
            watermark.Add2(new TextShape(measurer, ArgbColor.Goldenrod, ArgbColor.Empty, new System.Drawing.PointF((pageWidth - textSize.Width * 72f) / 144f, (pageHeight - textSize.Height * 72f) / 144f), text, textSize, 0f));
        }
        return pageSetup;
    }

    /// <summary>
    /// Grows the min/max box by the four transformed corners of each drawable descendant. A shape
    /// with no children of its own uses its master's children. Each level composes its transform
    /// onto the parent's before recursing, so grandchildren are measured in page-relative shape
    /// coordinates.
    /// </summary>
    private void ExpandChildBounds(Aspose.Diagram.Shape shape, TransformMatrix parentTransform, ref float minX, ref float minY, ref float maxX, ref float maxY)
    {
        Aspose.Diagram.ShapeCollection shapes = shape.Shapes;
        if ((shapes == null ? true : shapes.Count == 0))
        {
            if (shape.MasterShape != null)
            {
                shapes = shape.MasterShape.Shapes;
            }
        }
        if ((shapes == null ? true : shapes.Count == 0))
        {
            return;
        }
        foreach (Aspose.Diagram.Shape child in shapes)
        {
            // Deleted children and guide children neither widen the box nor have their own
            // children visited.
            if ((child.Del == Aspose.Diagram.BOOL.True ? false : child.Type != Aspose.Diagram.TypeValue.Guide))
            {
                Aspose.Diagram.XForm xForm = ShapeTransforms.GetEffectiveXForm(child);
                // A null transform, or one for which agju() or agjt() is true, also stops descent
                // into that child.
                if ((xForm == null ? false : !xForm.agju()))
                {
                    if (!xForm.agjt())
                    {
                        TransformMatrix childTransform = ShapeTransforms.GetXFormTransform(xForm);
                        if (childTransform != (TransformMatrix)null)
                        {
                            // Combines the parent's accumulated transform with the child's
                            // transform, parent first, so a nested child's corners come out in the
                            // top shape's frame.
                            TransformMatrix combined = parentTransform.ymm();
                            combined.yme(childTransform, System.Drawing.Drawing2D.MatrixOrder.Append);
                            // Child sizes are multiplied by 72 here rather than passed through
                            // ToScaledLength.
                            float childWidth = (float)xForm.Width.Value * 72f;
                            float childHeight = (float)xForm.Height.Value * 72f;
                            System.Drawing.PointF[] points = new System.Drawing.PointF[4];
                            points[0] = new System.Drawing.PointF(0f, 0f);
                            points[1] = new System.Drawing.PointF(childWidth, 0f);
                            points[2] = new System.Drawing.PointF(childWidth, childHeight);
                            points[3] = new System.Drawing.PointF(0f, childHeight);
                            System.Drawing.PointF[] corners = points;
                            combined.yme(corners);
                            System.Drawing.PointF[] cornerList = corners;
                            for (int index = 0; index < cornerList.Length; index++)
                            {
                                System.Drawing.PointF corner = cornerList[index];
                                minX = System.Math.Min(minX, corner.X);
                                minY = System.Math.Min(minY, corner.Y);
                                maxX = System.Math.Max(maxX, corner.X);
                                maxY = System.Math.Max(maxY, corner.Y);
                            }
                            this.ExpandChildBounds(child, combined, ref minX, ref minY, ref maxX, ref maxY);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sizes the page, or one print tile of it, for the current scale, adds the optional watermark
    /// shape, and draws everything through DrawPageShapes. It sets currentPage and the inherited
    /// scale, which later calls on this instance reuse.
    /// </summary>
    public PageSetup RenderPage(Aspose.Diagram.Page page)
    {
        this.diagram.adjp();
        this.currentPage = page;
        base.scale = 1 / page.PageSheet.PageProps.DrawingScale.Value * page.PageSheet.PageProps.PageScale.Value;
        // When aeoc() is true and the print ScaleX cell is set, it multiplies the scale. For
        // example, 0.5 times 2 gives 1.
        if ((page.aeoc() ? !page.PageSheet.PrintProps.ScaleX.IsDefault : false))
        {
            base.scale = base.scale * page.PageSheet.PrintProps.ScaleX.Value;
        }
        // Falls back to a scale of 1 when the quotient is not finite, such as when the drawing
        // scale is 0 and gives infinity. It also falls back when the paper kind value is 136 and
        // the scale is above 0.1.
        if ((!DataConversionHelper.IsFiniteNumber(base.scale) ? true : (page.PageSheet.PrintProps.PaperKind.Value != 136 ? false : base.scale > 0.1)))
        {
            base.scale = 1;
        }
        float width = this.ToScaledLength(page.PageSheet.PageProps.PageWidth.Value);
        float height = this.ToScaledLength(page.PageSheet.PageProps.PageHeight.Value);
        // When aeoc() is true, the size becomes one tile of a multi-sheet print. For example, a
        // width of 1224 with PagesX 2 gives 612 per tile.
        if (page.aeoc())
        {
            if (page.PageSheet.PrintProps.PagesX.Value > 1)
            {
                width = width / page.PageSheet.PrintProps.PagesX.Value;
            }
            if (page.PageSheet.PrintProps.PagesY.Value > 1)
            {
                height = height / page.PageSheet.PrintProps.PagesY.Value;
            }
            // For print ScaleX above 1 with aeoj() above 1, the width is divided by aeoj() /
            // ScaleX / aeol(). For example, 4 / 2 / 1 = 2 halves it. The height uses ScaleY and
            // aeok() the same way.
            if ((page.PageSheet.PrintProps.ScaleX.Value > 1 ? page.aeoj() > 1 : false))
            {
                width = width / (page.aeoj() / (float)page.PageSheet.PrintProps.ScaleX.Value / page.aeol());
            }
            if ((page.PageSheet.PrintProps.ScaleY.Value > 1 ? page.aeoj() > 1 : false))
            {
                height = height / (page.aeoj() / (float)page.PageSheet.PrintProps.ScaleY.Value / page.aeok());
            }
        }
        PageSetup pageSetup = new PageSetup(width, height);
        // The watermark here is a shape created by DiagramTemplate.CreateTextShape and added to
        // page.Shapes. It is therefore drawn by DrawPageShapes like any other page shape. The
        // layer added just before it stays empty.
        if (this.diagram.adjp(this.diagram.adjm(), this.diagram.adjo()))
        {
            Drawing2 watermark = new Drawing2();
            watermark.acoq(new TransformMatrix(1f, 0f, 0f, 1f, 0f, 0f));
            pageSetup.Add2(watermark);
            this.diagram.adjr(this.diagram.adjm(), this.diagram.adjo());
            float fontSize = System.Math.Max(0.25f, height / 2880f);
            FontCatalog.GetInstance().MeasureFont(StringTable.GetString2(-231461047), fontSize, System.Drawing.FontStyle.Regular);
            Aspose.Diagram.Shape textShape = DiagramTemplate.CreateTextShape(this.currentPage, this.diagram);
            page.Shapes.Add(textShape);
        }
        this.DrawPageShapes(page, pageSetup, width, height);
        // Output size in pixels at the converter DPI. For example, a pageSize width of 816 at a
        // DPI of 192 gives 1632.
        if (this.pageSize != null)
        {
            pageSetup.SetSize(new System.Drawing.SizeF(this.pageSize.Width * this.GetDpi() / 96f, this.pageSize.Height * this.GetDpi() / 96f));
        }
        return pageSetup;
    }

    /// <summary>
    /// Uses currentPage, the scale and the DPI left by the last RenderPage or RenderShape call, so
    /// it must follow one of them.
    /// </summary>
    public void DrawHeaderFooter(PageSetup pageSetup)
    {
        aol headerFooter = new aol(this.currentPage, this.GetDpi(), base.scale, this.diagram.HeaderFooter, this.defaultFont);
        headerFooter.leb(pageSetup);
    }

    /// <summary>
    /// Reads the annotations of currentPage, which must already be set by a render call. The offset
    /// is passed to AnnotationRenderer unchanged.
    /// </summary>
    public void DrawAnnotations(PageSetup pageSetup, System.Drawing.PointF offset)
    {
        AnnotationRenderer renderer = new AnnotationRenderer(this.currentPage, this.currentPage.PageSheet.Annotations, this.GetDpi(), base.scale, this.defaultFont, offset);
        renderer.DrawAnnotations(pageSetup);
    }

    /// <summary>
    /// Fills pageSetup with one Drawing2 for this page, placed after the layers of any background
    /// pages. It also sets destinations on bookmarks that point at this page. tileWidth and
    /// tileHeight are the tile sizes computed in RenderPage.
    /// </summary>
    private void DrawPageShapes(Aspose.Diagram.Page page, PageSetup pageSetup, float tileWidth, float tileHeight)
    {
        // Selected shapes apply only to the page being rendered. A background page reached by
        // recursion draws its full shape list.
        Aspose.Diagram.ShapeCollection shapes = (page == this.currentPage ? this.selectedShapes : null);
        if (page.BackPage != null)
        {
            // A background page is drawn with its own scale, or 1 when its page scale is 0. The
            // scale is restored to this page's value right after, because the code below reads
            // base.scale.
            base.scale = (page.BackPage.PageSheet.PageProps.PageScale.Value != 0 ? 1 / page.BackPage.PageSheet.PageProps.DrawingScale.Value * page.BackPage.PageSheet.PageProps.PageScale.Value : 1);
            if ((page.aeoc() ? !page.PageSheet.PrintProps.ScaleX.IsDefault : false))
            {
                base.scale = base.scale * page.PageSheet.PrintProps.ScaleX.Value;
            }
            // Recursing first puts the background layers into pageSetup before this page's layer,
            // and nested background pages come even earlier.
            this.DrawPageShapes(page.BackPage, pageSetup, tileWidth, tileHeight);
            base.scale = 1 / page.PageSheet.PageProps.DrawingScale.Value * page.PageSheet.PageProps.PageScale.Value;
            if ((page.aeoc() ? !page.PageSheet.PrintProps.ScaleX.IsDefault : false))
            {
                base.scale = base.scale * page.PageSheet.PrintProps.ScaleX.Value;
            }
        }
        Drawing2 pageDrawing = new Drawing2();
        // Flips y about the PageSetup height so page coordinates, with y growing upward, map to
        // output coordinates.
        pageDrawing.acoq(new TransformMatrix(1f, 0f, 0f, -1f, 0f, pageSetup.GetHeight()));
        pageDrawing.GetDocument().ymf(ShapeTransforms.GetPageSheetTransform(page.PageSheet));
        if (page.aeoc())
        {
            // Moves the chosen column to the origin and clips to it. For example, a tile width of
            // 612 and aeof() equal to 1 shift the page by -612 and clip from x 612. An aeof() of
            // -1 leaves the page unshifted and unclipped.
            if ((page.PageSheet.PrintProps.PagesX.Value > 1 ? page.aeof() != -1 : false))
            {
                pageDrawing.GetDocument().ymf(-tileWidth * page.aeof(), 0f);
                pageDrawing.acoq(new ShapeGeometry(new System.Drawing.RectangleF(tileWidth * page.aeof(), 0f, tileWidth, tileHeight)));
            }
            // For example, PagesY 3 and aeog() 0 shift by 2 tile heights, while aeog() 2 shifts by
            // none.
            if ((page.PageSheet.PrintProps.PagesY.Value > 1 ? page.aeog() != -1 : false))
            {
                // Vertical tiles count from the top, so the page is shifted down by the rows below
                // this tile and clipped to that row.
                pageDrawing.GetDocument().ymf(0f, -tileHeight * (float)(page.PageSheet.PrintProps.PagesY.Value - 1 - page.aeog()));
                pageDrawing.acoq(new ShapeGeometry(new System.Drawing.RectangleF(0f, tileHeight * (float)(page.PageSheet.PrintProps.PagesY.Value - 1 - page.aeog()), tileWidth, tileHeight)));
            }
            if ((page.PageSheet.PrintProps.ScaleX.Value > 1 ? page.aeoj() > 1 : false))
            {
                int tileIndex = page.aeoi();
                // The integer cast truncates, so a ratio below one is raised to one tile per row
                // before the modulo on the next line.
                int tilesPerRow = System.Math.Max(1, (int)(page.aeoj() / page.PageSheet.PrintProps.ScaleX.Value / page.aeol()));
                // With aeoj() 4, ScaleX 2 and aeol() 1 there are 2 tiles per row. Tile 3 then sits
                // in column 1 and row 1, so the shift is -tileWidth across and none vertically.
                pageDrawing.GetDocument().ymf(-tileWidth * (tileIndex % tilesPerRow), -tileHeight * (tilesPerRow - 1 - tileIndex / tilesPerRow));
            }
        }
        // Without a usable selection, the area filter applies if an area was given. Otherwise the
        // page's own shapes are drawn.
        if ((shapes == null ? true : shapes.Count == 0))
        {
            if (!this.area.IsEmpty)
            {
                shapes = this.FilterShapesInArea(this.area, page.Shapes);
            }
            else
            {
                shapes = page.Shapes;
            }
        }
        foreach (Aspose.Diagram.Shape shape in shapes)
        {
            this.diagram.adjp();
            // Guides are skipped unless guide export is on. The next check drops a guide that has
            // no geometry even when guide export is on.
            if ((this.exportGuideShapes ? false : shape.Type == Aspose.Diagram.TypeValue.Guide))
            {
                continue;
            }
            if ((shape.Type != Aspose.Diagram.TypeValue.Guide ? false : (shape.Geoms == null ? true : shape.Geoms.Count == 0)))
            {
                continue;
            }
            // Runs afob with the current page even while a background page is being drawn.
            shape.afob(this.currentPage);
            if (this.IsRenderable(shape, page))
            {
                Drawing2 shapeDrawing = new Drawing2();
                ShapeView view = new ShapeView(shape, this.currentPage, false);
                // The shadow goes in first. A visible foreign shape then gets its geometry drawn
                // with forceFill true, which is the only way DrawGeometry gives it a fill brush.
                if (view.HasShadow())
                {
                    Drawing2 shadowDrawing = new Drawing2();
                    ShapeView shadowView = new ShapeView(shape, this.currentPage, true);
                    this.DrawShape(shadowDrawing, shadowView, false);
                    shadowDrawing.acoq(shadowView.GetPageTransform());
                    shapeDrawing.Add2(shadowDrawing);
                    if (view.IsVisibleForeign())
                    {
                        this.DrawGeometry(shapeDrawing, view, true);
                    }
                }
                this.DrawShape(shapeDrawing, view, false);
                pageDrawing.Add2(shapeDrawing);
                // The tag is added to the shape drawing after that drawing has already been added
                // to the page drawing.
                if (this.tagPageIndex)
                {
                    shapeDrawing.acoq(new IndexedItem(o.PageIndex, page.aeos()));
                }
            }
        }
        // The print grid is drawn only when PrintGrid is True and page.aeod() is true. Its bounds
        // start at x 0.01 and shrink by the left and bottom margins, with another 0.01 taken off
        // the width.
        if ((page.PageSheet.PrintProps.PrintGrid.Value == Aspose.Diagram.BOOL.True ? page.aeod() : false))
        {
            float gridWidth = (float)page.PageSheet.PageProps.PageWidth.Value - (float)page.PageSheet.PrintProps.PageLeftMargin.Value - 0.01f;
            float gridHeight = (float)page.PageSheet.PageProps.PageHeight.Value - (float)page.PageSheet.PrintProps.PageBottomMargin.Value;
            System.Drawing.RectangleF gridBounds = new System.Drawing.RectangleF(0.01f, 0f, gridWidth, gridHeight);
            // The drawing returned by jf.frm and the border drawing both get a default
            // TransformMatrix and are added after all shapes.
            Drawing2 gridDrawing = jf.frm(page, gridBounds);
            gridDrawing.acoq(new TransformMatrix());
            pageDrawing.Add2(gridDrawing);
            ArgbColor borderColor = new ArgbColor(255, 192, 192, 192);
            LineStyle2 borderLine = new LineStyle2(borderColor, 0.013888889f);
            ShapeGeometry border = ShapeGeometry.FromScaledRectangle(gridBounds);
            border.SetOwner(borderLine);
            Drawing2 borderDrawing = new Drawing2();
            borderDrawing.Add2(border);
            borderDrawing.acoq(new TransformMatrix());
            pageDrawing.Add2(borderDrawing);
        }
        // Applies the same scale, stretch and DPI factor as RenderShape. It uses base.scale after
        // any background-page override has been undone.
        float drawingScale = (float)base.scale;
        float scaleX = 1f;
        float scaleY = 1f;
        if (this.pageSize != null)
        {
            scaleX = this.pageSize.Width / pageSetup.GetWidth();
            scaleY = this.pageSize.Height / pageSetup.GetHeight();
            pageDrawing.GetDocument().ymf(0f, pageSetup.GetHeight() - this.pageSize.Height);
        }
        pageDrawing.GetDocument().yme(drawingScale * scaleX * this.GetDpi() / ImageFormatDetector.GetScreenDpi(), drawingScale * scaleY * this.GetDpi() / ImageFormatDetector.GetScreenDpi());
        pageSetup.Add2(pageDrawing);
        // Annotations are drawn only for the requested page, not for background pages, and always
        // with a zero offset.
        if (this.exportComments && page == this.currentPage)
        {
            this.DrawAnnotations(pageSetup, new System.Drawing.PointF(0f, 0f));
        }
        // The whole bookmark tree is re-collected on each call. Hashtable keys keep each entry
        // only once.
        this.CollectBookmarks(this.rootBookmark);
        foreach (Aspose.Diagram.Saving.PdfBookmarkEntry entry in this.bookmarks.Keys)
        {
            // An entry is updated only if its destination is this page, it has no destination yet
            // and aeos() is not negative. The first rendering of that page therefore sets the
            // target, at its origin.
            if ((entry.Destination == null ? true : !entry.Destination.Equals(page)))
            {
                continue;
            }
            int pageNumber = page.aeos();
            if ((pageNumber < 0 ? true : entry.HasDestination()))
            {
                continue;
            }
            entry.SetDestination(pageNumber, new System.Drawing.PointF(0f, 0f));
        }
    }

    /// <summary>
    /// Draws one child view into its own layer, then appends the view's transform after the child's
    /// own transform when both exist. A layer for which acot() is null and that has no transform is
    /// dropped.
    /// </summary>
    private void AddChildShape(Drawing2 target, ShapeView view, bool skipTransform)
    {
        if ((!this.exportGuideShapes ? view.GetShape().Type == Aspose.Diagram.TypeValue.Guide : false))
        {
            return;
        }
        Drawing2 childDrawing = new Drawing2();
        this.DrawShape(childDrawing, view, skipTransform);
        // When either transform is missing, the child layer is added without composing the view
        // transform.
        if ((!(childDrawing.GetDocument() != (TransformMatrix)null) || !(view.GetTransform() != (TransformMatrix)null)))
        {
            if ((childDrawing.acot() != null ? false : childDrawing.GetDocument() == (TransformMatrix)null))
            {
                return;
            }
            target.Add2(childDrawing);
        }
        else
        {
            childDrawing.GetDocument().yme(view.GetTransform(), System.Drawing.Drawing2D.MatrixOrder.Append);
            if ((childDrawing.acot() != null ? false : childDrawing.GetDocument() == (TransformMatrix)null))
            {
                return;
            }
            target.Add2(childDrawing);
        }
    }

    /// <summary>
    /// Walks the bookmark tree depth-first, adding each node before its sub-entries.
    /// </summary>
    private void CollectBookmarks(Aspose.Diagram.Saving.PdfBookmarkEntry entry)
    {
        if (entry == null)
        {
            return;
        }
        this.bookmarks[entry] = (object)null;
        if ((entry == null ? false : entry.SubEntry != null))
        {
            if (entry.SubEntry.Count > 0)
            {
                foreach (Aspose.Diagram.Saving.PdfBookmarkEntry subEntry in entry.SubEntry)
                {
                    this.CollectBookmarks(subEntry);
                }
            }
        }
    }

    /// <summary>
    /// Resolves the display mode in a fixed order: first the shape's Group cell, then the fill
    /// style chain, then the same two sources on the master shape. It returns Undefined if none of
    /// them sets a mode, and DrawShape handles Undefined like the front-member mode.
    /// </summary>
    private Aspose.Diagram.DisplayModeValue GetDisplayMode(Aspose.Diagram.Shape shape)
    {
        Aspose.Diagram.DisplayModeValue displayMode = Aspose.Diagram.DisplayModeValue.Undefined;
        if ((shape.Group == null ? false : shape.Group.DisplayMode.Value != Aspose.Diagram.DisplayModeValue.Undefined))
        {
            displayMode = shape.Group.DisplayMode.Value;
        }
        else if (shape.FillStyle != null)
        {
            // Follows each style's FillStyle link and stops at the first style whose Group display
            // mode is set.
            for (Aspose.Diagram.StyleSheet i = shape.FillStyle; i != null; i = i.FillStyle)
            {
                if (i.Group.DisplayMode.Value != Aspose.Diagram.DisplayModeValue.Undefined)
                {
                    displayMode = i.Group.DisplayMode.Value;
                    break;
                }
            }
        }
        if ((displayMode != Aspose.Diagram.DisplayModeValue.Undefined ? false : shape.MasterShape != null))
        {
            if ((shape.MasterShape.Group == null ? false : shape.MasterShape.Group.DisplayMode.Value != Aspose.Diagram.DisplayModeValue.Undefined))
            {
                displayMode = shape.MasterShape.Group.DisplayMode.Value;
            }
            else if (shape.MasterShape.FillStyle != null)
            {
                for (Aspose.Diagram.StyleSheet j = shape.MasterShape.FillStyle; j != null; j = j.FillStyle)
                {
                    if (j.Group.DisplayMode.Value != Aspose.Diagram.DisplayModeValue.Undefined)
                    {
                        displayMode = j.Group.DisplayMode.Value;
                        break;
                    }
                }
            }
        }
        return displayMode;
    }

    /// <summary>
    /// Draws one shape view into target: its shadow (for child shapes only), its transform, then
    /// content in display-mode order, then hyperlinks. It also removes the shape's geoms for which
    /// adwj() is true. Recursion runs through DrawChildShapes and AddChildShape.
    /// </summary>
    private void DrawShape(Drawing2 target, ShapeView view, bool skipTransform)
    {
        diagram.adjp();
        // A deleted shape, or one whose transform makes agjt() true, adds nothing to target.
        if ((view.GetShape().Del == Aspose.Diagram.BOOL.True ? true : view.GetShape().XForm.agjt()))
        {
            return;
        }
        // Only child shapes draw their own shadow here, since DrawPageShapes and RenderShape draw
        // top-level shadows. The shadow is skipped when the master's afoo() has quick style fill
        // color 102, when neither the shape nor its master has a shadow pattern above 0, or in
        // preview.
        if (view.GetShape().ParentShape != null)
        {
            if (view.GetShape().MasterShape == null || view.GetShape().MasterShape.afoo() == null || view.GetShape().MasterShape.afoo().QuickStyleFillColor.Value != 102)
            {
                if (view.HasShadow())
                {
                    if (view.GetShape().Fill != null && view.GetShape().Fill.ShdwPattern.Value > 0 || view.GetShape().MasterShape != null && view.GetShape().MasterShape.Fill != null && view.GetShape().MasterShape.Fill.ShdwPattern.Value > 0)
                    {
                        if (!view.IsPreview())
                        {
                            Drawing2 shadowDrawing = new Drawing2();
                            ShapeView shadowView = new ShapeView(view.GetShape(), this.currentPage, true);
                            this.DrawShape(shadowDrawing, shadowView, skipTransform);
                            shadowDrawing.acoq(shadowView.GetPageTransform());
                            target.Add2(shadowDrawing);
                        }
                    }
                }
            }
        }
        // Also skipped are shapes with zero width, zero height and no geoms, and pins more than
        // 1000 page widths or heights away divided by the scale. For example, a width of 8.5 at
        // scale 1 drops a shape when PinX is beyond 8500.
        if (!this.IsRenderable(view.GetShape(), view.GetPage()) || (view.GetShape().XForm.Width.Value == 0 && view.GetShape().XForm.Height.Value == 0 && view.GetGeoms().Count == 0 || (!view.GetShape().XForm.PinX.IsDefault && view.GetPage() != null && System.Math.Abs(view.GetShape().XForm.PinX.Value) > view.GetPage().PageSheet.PageProps.PageWidth.Value * 1000 / this.scale || !view.GetShape().XForm.PinY.IsDefault && view.GetPage() != null && System.Math.Abs(view.GetShape().XForm.PinY.Value) > view.GetPage().PageSheet.PageProps.PageHeight.Value * 1000 / this.scale)))
        {
            return;
        }
        target.acoq(view.GetShape());
        // Transforms are applied only for full renders, not previews or calls made with
        // skipTransform set.
        if (!view.IsPreview() && !skipTransform)
        {
            Aspose.Diagram.ForeignData foreignData = view.GetShape().ForeignData;
            // Ink foreign data is placed by the pin minus the absolute ink centre, with the centre
            // divided by 72 and the result multiplied back by 72. For example, PinX 2 with a
            // centre x of 72 gives an offset of 1, so a translation of 72.
            if (foreignData != null && !foreignData.advj() && foreignData.ForeignType == Aspose.Diagram.ForeignType.Ink)
            {
                PathGroup ink = foreignData.advf();
                if (ink != null)
                {
                    PathPoint center = ink.GetCenter();
                    double offsetX = view.GetShape().XForm.PinX.Value - System.Math.Abs(center.ihx() / 72d);
                    double offsetY = view.GetShape().XForm.PinY.Value - System.Math.Abs(center.ihy() / 72d);
                    target.acoq(new TransformMatrix(1f, 0f, 0f, -1f, (float)(offsetX * 72d), (float)(offsetY * 72d)));
                }
            }
            else
            {
                target.acoq(view.GetLocalTransform());
            }
            // Without a transform after this step, nothing more is drawn for the shape, including
            // hyperlinks.
            if (target.GetDocument() == (TransformMatrix)null)
            {
                return;
            }
            // Negative IDs scale the whole transform by the line scale on both axes.
            if (view.GetShape().ID < 0)
            {
                target.GetDocument().yme(view.GetLineScale(), view.GetLineScale());
            }
        }
        Aspose.Diagram.DisplayModeValue displayMode = this.GetDisplayMode(view.GetShape());
        // In behind mode the shape's own geometry and image are added before its member shapes. In
        // front or Undefined mode the member shapes go first.
        if (displayMode == Aspose.Diagram.DisplayModeValue.DisplaysShapeBehindMemberShapes)
        {
            this.TryLoadInk(target, view);
            this.DrawGeometry(target, view, false);
            this.DrawForeignImage(target, view);
            this.DrawChildShapes(target, view);
            // Children with negative IDs are skipped by DrawChildShapes and added here after the
            // geometry and image, in both modes.
            foreach (ShapeView child in view.GetChildShapes())
            {
                if (child.GetShape().ID < 0)
                {
                    this.AddChildShape(target, child, false);
                }
            }
            // Text is drawn unless the view hides it or this is a preview.
            if ((view.HidesText() ? false : !view.IsPreview()))
            {
                this.diagram.adjp();
                this.DrawText(view, target);
            }
        }
        else if (displayMode == Aspose.Diagram.DisplayModeValue.DisplaysShapeFrontMemberShapes || displayMode == Aspose.Diagram.DisplayModeValue.Undefined)
        {
            this.DrawChildShapes(target, view);
            this.TryLoadInk(target, view);
            this.DrawGeometry(target, view, false);
            this.DrawForeignImage(target, view);
            foreach (ShapeView child in view.GetChildShapes())
            {
                if (child.GetShape().ID < 0)
                {
                    this.AddChildShape(target, child, false);
                }
            }
            if ((view.HidesText() ? false : !view.IsPreview()))
            {
                this.diagram.adjp();
                this.DrawText(view, target);
            }
        }
        else if (displayMode == Aspose.Diagram.DisplayModeValue.DisplaysOnlyMemberShapes)
        {
            // In this mode only member shapes are drawn. There is no geometry, image, text or
            // negative-ID child.
            this.DrawChildShapes(target, view);
        }
        AddHyperlinks(target, view);
        this.RemoveHiddenGeoms(view);
    }

    /// <summary>
    /// Removes from the shape's own Geoms collection each geom for which adwj() is true. Walking
    /// backward keeps the indices of the geoms not yet visited valid while items are removed.
    /// </summary>
    private void RemoveHiddenGeoms(ShapeView view)
    {
        Aspose.Diagram.GeomCollection geoms = view.GetShape().Geoms;
        for (int i = geoms.Count - 1; i >= 0; i--)
        {
            if (!geoms[i].adwj())
            {
                continue;
            }
            geoms.RemoveAt(i);
        }
        return;
    }

    /// <summary>
    /// Positive-ID children get afob with the parent view's page before being drawn as separate
    /// child layers.
    /// </summary>
    private void DrawChildShapes(Drawing2 target, ShapeView view)
    {
        foreach (ShapeView child in view.GetChildShapes())
        {
            if (child.GetShape().ID < 0)
            {
                continue;
            }
            this.diagram.adjp();
            child.GetShape().afob(view.GetPage());
            this.AddChildShape(target, child, false);
        }
    }

    /// <summary>
    /// Any exception from LoadInk is swallowed, so a shape whose ink fails to load still gets its
    /// geometry, image and text.
    /// </summary>
    private void TryLoadInk(Drawing2 target, ShapeView view)
    {
        try
        {
            view.LoadInk();
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Wraps the foreign image in a layer with the view's flip transform. When the shape's
    /// ClippingPath, or the master's when the shape's own is empty, matches one specific value, the
    /// first geometry becomes a clip path on an outer layer around the image.
    /// </summary>
    private void DrawForeignImage(Drawing2 target, ShapeView view)
    {
        EmbeddedImage image = view.GetForeignImage();
        if (image != null)
        {
            this.diagram.adjp();
            Drawing2 imageDrawing = new Drawing2();
            imageDrawing.acoq(view.GetFlipTransform());
            imageDrawing.Add2(image);
            if (view.GetShape().ClippingPath == StringTable.GetString2(-231398025) || view.GetShape().ClippingPath == string.Empty && view.GetShape().MasterShape != null && view.GetShape().MasterShape.ClippingPath == StringTable.GetString2(-231398025))
            {
                if (view.GetGeoms()[0] != null)
                {
                    GeometryConverter converter = new GeometryConverter(view, this.GetDpi(), this.scale, view.GetLineStyle(), target);
                    ShapeGeometry clipPath = new ShapeGeometry();
                    converter.ytp(view.GetGeoms()[0], clipPath);
                    Drawing2 unclipped = imageDrawing;
                    Drawing2 clipped = new Drawing2();
                    clipped.Add2(unclipped);
                    clipped.acoq(clipPath);
                    imageDrawing = clipped;
                }
            }
            target.Add2(imageDrawing);
        }
    }

    /// <summary>
    /// Attaches one ShapeHyperlink per link over the shape's afon() bounds. It uses the shape's own
    /// links or, failing that, the links of the master shape's parent.
    /// </summary>
    private static void AddHyperlinks(Drawing2 target, ShapeView view)
    {
        Aspose.Diagram.HyperlinkCollection hyperlinks = null;
        if ((view.GetShape().Hyperlinks == null ? false : view.GetShape().Hyperlinks.Count > 0))
        {
            hyperlinks = view.GetShape().Hyperlinks;
        }
        else if ((view.GetShape().MasterShape == null ? false : view.GetShape().MasterShape.ParentShape != null))
        {
            if ((view.GetShape().MasterShape.ParentShape.Hyperlinks != null ? view.GetShape().MasterShape.ParentShape.Hyperlinks.Count > 0 : false))
            {
                hyperlinks = view.GetShape().MasterShape.ParentShape.Hyperlinks;
            }
        }
        if ((hyperlinks != null ? hyperlinks.Count > 0 : false))
        {
            foreach (Aspose.Diagram.Hyperlink hyperlink in hyperlinks)
            {
                string address = hyperlink.Address.Value;
                // ExtraInfo is appended behind a separator when present. The SubAddress step then
                // adds a separator, the shape's hash code, another separator and the sub-address.
                if ((hyperlink.ExtraInfo.Value == null ? false : hyperlink.ExtraInfo.Value.Length > 0))
                {
                    address = string.Concat(hyperlink.Address.Value, StringTable.GetString2(-231469282), hyperlink.ExtraInfo.Value);
                }
                if ((hyperlink.SubAddress.Value == null ? false : hyperlink.SubAddress.Value.Length > 0))
                {
                    object[] parts = new object[5];
                    parts[0] = address;
                    parts[1] = StringTable.GetString2(-231446444);
                    parts[2] = view.GetShape().GetHashCode();
                    parts[3] = StringTable.GetString2(-231469952);
                    parts[4] = hyperlink.SubAddress.Value;
                    address = string.Concat(parts);
                }
                System.Drawing.RectangleF bounds = view.GetShape().afon();
                // In preview, a negative bounds width returns from the whole method, so later
                // links are not attached either.
                if ((view.IsPreview() ? bounds.Width < 0f : false))
                {
                    return;
                }
                target.acoq(new ShapeHyperlink(bounds, address, hyperlink));
            }
        }
    }

    /// <summary>
    /// Converts the view's geoms into ShapeGeometry paths with a fill brush and pen. A first pass
    /// handles all but the line-only geoms of small collections, and a second pass handles
    /// line-only geoms. forceFill lets a visible foreign shape still get its fill.
    /// </summary>
    private void DrawGeometry(Drawing2 target, ShapeView view, bool forceFill)
    {
        this.diagram.adjp();
        Aspose.Diagram.Shape shape = view.GetShape();
        // A top-level group with a master draws no geometry when one of its children has the same
        // master shape ID and the same Master ID.
        if (shape.ParentShape == null && shape.Type == Aspose.Diagram.TypeValue.Group && shape.MasterShape != null)
        {
            long masterId = shape.MasterShape.ID;
            foreach (Aspose.Diagram.Shape child in shape.Shapes)
            {
                if (child.MasterShape == null || child.MasterShape.ID != masterId || child.Master == null || shape.Master == null || child.Master.ID != shape.Master.ID)
                {
                    continue;
                }
                return;
            }
        }
        ShapeGeometry geometry = new ShapeGeometry();
        view.GetChildShapes();
        GeometryConverter converter = new GeometryConverter(view, this.GetDpi(), this.scale, view.GetLineStyle(), target);
        view.GetChildShapes();
        bool uniform = false;
        bool keepPath = false;
        bool noFillReached = false;
        Aspose.Diagram.GeomCollection geoms = view.GetGeoms();
        // The winding fill rule is chosen when there are more than two geoms and the last one runs
        // from MoveTo(0,0) to LineTo(0,0).
        if (this.IsClosedLastGeom(geoms))
        {
            geometry.SetFillMode(System.Drawing.Drawing2D.FillMode.Winding);
        }
        // Uniformity and the adwn() count are taken before ReorderGeoms. The later path-splitting
        // tests therefore describe the original order.
        uniform = this.AreGeomsUniform(geoms);
        int geomCount = geoms.adwn();
        geoms = this.ReorderGeoms(geoms);
        for (int index = 0; index < geoms.Count; index++)
        {
            Aspose.Diagram.Geom geom = geoms[index];
            // When the NoShow cell's formula is not agcl() and its F and Err match two fixed
            // values, the geom is forced to be hidden.
            if (!geom.NoShow.Ufe.agcl() && geom.NoShow.Ufe.F == StringTable.GetString2(-231465789) && geom.NoShow.Ufe.Err == StringTable.GetString2(-231465812))
            {
                geom.NoShow.Value = Aspose.Diagram.BOOL.True;
            }
            // From the first geom at index 2 or later with NoFill set, each later geom gets
            // adwh(false). Each NoFill geom at index 2 or later then gets adwh(true).
            if (noFillReached)
            {
                geom.adwh(false);
            }
            if ((index <= 1 ? false : geom.NoFill.Value == Aspose.Diagram.BOOL.True))
            {
                noFillReached = true;
                geom.adwh(true);
            }
            if ((geom.Del == Aspose.Diagram.BOOL.True ? true : geom.NoShow.Value == Aspose.Diagram.BOOL.True))
            {
                continue;
            }
            // With 8 or more geoms, geoms with neither fill nor line are skipped. With fewer,
            // line-only geoms are skipped, and the second pass draws them.
            if (geoms.Count < 8 || geom.NoFill.Value != Aspose.Diagram.BOOL.True || geom.NoLine.Value != Aspose.Diagram.BOOL.True)
            {
                if (geoms.Count >= 8 || geom.NoFill.Value != Aspose.Diagram.BOOL.True || geom.NoLine.Value == Aspose.Diagram.BOOL.True)
                {
                    // Starts a fresh path unless keepPath has been set. keepPath is never reset
                    // during this pass, so once set every later geom joins the current path.
                    if (geom.NoSnap.Value == Aspose.Diagram.BOOL.True || !uniform && (geomCount >= 2 && geomCount <= 4 || view.GetShape().Geoms != null && view.GetShape().Geoms.Count != 0))
                    {
                        // For more than four geoms the path is kept when the next geom's NoLine
                        // differs. Above nine geoms it is also kept when a NoFill geom is followed
                        // by a geom that draws a line with the same NoLine.
                        if ((view.GetShape().Geoms.Count <= 4 ? false : index < view.GetGeoms().Count - 1))
                        {
                            Aspose.Diagram.Geom next = view.GetGeoms()[index + 1];
                            if (next.NoLine.Value != geom.NoLine.Value)
                            {
                                keepPath = true;
                            }
                            if ((view.GetShape().Geoms.Count > 9 ? index < view.GetGeoms().Count - 1 : false))
                            {
                                for (int j = index; j < view.GetShape().Geoms.Count - 1; j++)
                                {
                                    Aspose.Diagram.Geom current = view.GetGeoms()[j];
                                    Aspose.Diagram.Geom following = view.GetGeoms()[j + 1];
                                    if (current.NoFill.Value == Aspose.Diagram.BOOL.True && following.NoLine.Value == geom.NoLine.Value && following.NoLine.Value == Aspose.Diagram.BOOL.False && geom.Del != Aspose.Diagram.BOOL.True && geom.NoShow.Value != Aspose.Diagram.BOOL.True)
                                    {
                                        keepPath = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else if ((view.GetShape().Geoms.Count == 3 ? index < view.GetGeoms().Count - 1 : false))
                        {
                            Aspose.Diagram.Geom first = view.GetGeoms()[0];
                            Aspose.Diagram.Geom next = view.GetGeoms()[index + 1];
                            if ((!(first.NoFill.Value == Aspose.Diagram.BOOL.True ? next.NoLine.Value == geom.NoLine.Value : false) ? false : next.NoLine.Value == Aspose.Diagram.BOOL.False))
                            {
                                keepPath = true;
                            }
                        }
                        if (!keepPath)
                        {
                            geometry = new ShapeGeometry();
                        }
                    }
                    if (geom.NoFill.Value != Aspose.Diagram.BOOL.True)
                    {
                        if ((!view.IsVisibleForeign() ? true : forceFill))
                        {
                            // CanFillGeoms can withhold the brush from every geom in the
                            // collection.
                            if (this.CanFillGeoms(geoms))
                            {
                                geometry.SetGeometryTarget(view.GetBrush());
                            }
                        }
                    }
                    // With six geoms, a solid black fill on a geom whose IX is below its loop
                    // position is turned white.
                    if ((geoms.Count == 6 ? geom.IX < index : false))
                    {
                        SolidFillShape solidFill = geometry.GetGeometryTarget() as SolidFillShape;
                        if (solidFill != null)
                        {
                            if (solidFill.GetShape().Red2() == 0 && solidFill.GetShape().Green2() == 0 && solidFill.GetShape().Blue2() == 0)
                            {
                                solidFill.SetShape(new ArgbColor(255, 255, 255));
                                geometry.SetGeometryTarget(solidFill);
                            }
                        }
                    }
                    // When adwj() is true and an outline pen exists, the outline pen is used even
                    // if NoLine is set. Otherwise the normal pen is used, but a preview skips it
                    // when a fill is already set.
                    if ((!geom.adwj() ? true : view.GetOutlinePen() == null))
                    {
                        if (geom.NoLine.Value != Aspose.Diagram.BOOL.True)
                        {
                            if ((!view.IsPreview() ? true : geometry.GetGeometryTarget() == null))
                            {
                                geometry.SetOwner(view.GetPen());
                            }
                        }
                    }
                    else
                    {
                        geometry.SetOwner(view.GetOutlinePen());
                    }
                    // Geoms without coordinates, or left with neither fill nor pen, add nothing.
                    if ((geometry.GetGeometryTarget() != null || geometry.GetOwner3() != null) && geom.CoordinateCol.Count > 0)
                    {
                        converter.ytp(geom, geometry);
                    }
                }
            }
        }
        // The second pass draws line-only, shown, non-deleted geoms. Its own keepPath starts fresh
        // and becomes true after a geom is followed by one with a different NoLine or a hidden
        // one, which needs more than ten geoms.
        keepPath = false;
        for (int k = 0; k < geoms.Count; k++)
        {
            Aspose.Diagram.Geom geom = geoms[k];
            if (!geom.NoShow.Ufe.agcl() && geom.NoShow.Ufe.F == StringTable.GetString2(-231465789) && geom.NoShow.Ufe.Err == StringTable.GetString2(-231465812))
            {
                geom.NoShow.Value = Aspose.Diagram.BOOL.True;
            }
            if (!(geom.Del != Aspose.Diagram.BOOL.True && geom.NoShow.Value != Aspose.Diagram.BOOL.True && geom.NoFill.Value == Aspose.Diagram.BOOL.True && geom.NoLine.Value != Aspose.Diagram.BOOL.True))
            {
                continue;
            }
            if (geom.NoSnap.Value == Aspose.Diagram.BOOL.True || !uniform && (geomCount >= 2 && geomCount <= 4 || view.GetShape().Geoms.Count != 0))
            {
                if ((view.GetShape().Geoms.Count <= 10 ? false : k < view.GetGeoms().Count - 1))
                {
                    Aspose.Diagram.Geom next = view.GetGeoms()[k + 1];
                    if ((next.NoLine.Value != geom.NoLine.Value ? true : next.NoShow.Value == Aspose.Diagram.BOOL.True))
                    {
                        keepPath = true;
                    }
                }
                if (!keepPath)
                {
                    geometry = new ShapeGeometry();
                }
            }
            if (geom.NoFill.Value != Aspose.Diagram.BOOL.True)
            {
                if ((!view.IsVisibleForeign() ? true : forceFill))
                {
                    geometry.SetGeometryTarget(view.GetBrush());
                }
            }
            if (geom.NoLine.Value != Aspose.Diagram.BOOL.True)
            {
                if ((!view.IsPreview() ? true : geometry.GetGeometryTarget() == null))
                {
                    geometry.SetOwner(view.GetPen());
                }
            }
            if ((geometry.GetGeometryTarget() != null || geometry.GetOwner3() != null) && geom.CoordinateCol.Count > 0)
            {
                converter.ytp(geom, geometry);
            }
        }
    }

    /// <summary>
    /// Returns either the input or a new collection when one of a few fixed shapes is matched. The
    /// input collection is never modified.
    /// </summary>
    private Aspose.Diagram.GeomCollection ReorderGeoms(Aspose.Diagram.GeomCollection geoms)
    {
        // Two geoms: an unfilled single line at (0,0) followed by a filled four-line geom ending
        // at (0,0) are swapped, so the filled geom comes first.
        if (geoms.Count == 2)
        {
            if ((!(geoms[0].NoFill.Value == Aspose.Diagram.BOOL.True & geoms[1].NoFill.Value == Aspose.Diagram.BOOL.False) ? false : geoms[0].CoordinateCol.LineToCol.Count == 1))
            {
                if (geoms[1].CoordinateCol.LineToCol.Count == 4)
                {
                    Aspose.Diagram.LineTo firstLine = geoms[0].CoordinateCol.LineToCol[0];
                    Aspose.Diagram.LineTo lastLine = geoms[1].CoordinateCol.LineToCol[3];
                    if ((!(firstLine.X.Value == 0 & firstLine.Y.Value == 0) ? false : lastLine.X.Value == 0))
                    {
                        firstLine = lastLine;
                        if (firstLine.Y.Value == 0)
                        {
                            Aspose.Diagram.GeomCollection reordered = new Aspose.Diagram.GeomCollection(null);
                            reordered.Add(geoms[1]);
                            reordered.Add(geoms[0]);
                            geoms = reordered;
                        }
                    }
                }
            }
        }
        else if (geoms.Count == 6)
        {
            // Six geoms: a four-line geom at index 2 followed by a nine-line geom at index 3 swaps
            // those two.
            if ((!(geoms[2].CoordinateCol.LineToCol.Count == 4) ? false : geoms[3].CoordinateCol.LineToCol.Count == 9))
            {
                Aspose.Diagram.GeomCollection geomCollection = new Aspose.Diagram.GeomCollection(null);
                geomCollection.Add(geoms[0]);
                geomCollection.Add(geoms[1]);
                geomCollection.Add(geoms[3]);
                geomCollection.Add(geoms[2]);
                geomCollection.Add(geoms[4]);
                geomCollection.Add(geoms[5]);
                geoms = geomCollection;
            }
        }
        else if (geoms.Count == 4)
        {
            // Four geoms, first case: the filled third geom with more than one arc moves to the
            // front when the first two are unfilled and the second has a single line.
            if ((!(geoms[0].NoFill.Value == Aspose.Diagram.BOOL.True & geoms[1].NoFill.Value == Aspose.Diagram.BOOL.True) ? false : geoms[2].NoFill.Value == Aspose.Diagram.BOOL.False))
            {
                if ((!(geoms[2].CoordinateCol.ArcToCol.Count > 1) ? false : geoms[1].CoordinateCol.LineToCol.Count == 1))
                {
                    Aspose.Diagram.GeomCollection geomCollection1 = new Aspose.Diagram.GeomCollection(null);
                    geomCollection1.Add(geoms[2]);
                    geomCollection1.Add(geoms[0]);
                    geomCollection1.Add(geoms[1]);
                    geomCollection1.Add(geoms[3]);
                    geoms = geomCollection1;
                }
            }
            else if (geoms[0].NoFill.Value == Aspose.Diagram.BOOL.True && geoms[1].NoFill.Value == Aspose.Diagram.BOOL.False && geoms[2].NoShow.Value == Aspose.Diagram.BOOL.True)
            {
                // Four geoms, second case: only the filled geom and the unfilled one are kept,
                // swapped, and the two hidden geoms are left out. This needs the second LineTo of
                // the filled geom to have X equal to Y.
                if (geoms[3].NoShow.Value == Aspose.Diagram.BOOL.True && geoms[1].CoordinateCol.LineToCol.Count == 4 && geoms[1].CoordinateCol.LineToCol[1].X.Value == geoms[1].CoordinateCol.LineToCol[1].Y.Value)
                {
                    Aspose.Diagram.GeomCollection geomCollection2 = new Aspose.Diagram.GeomCollection(null);
                    geomCollection2.Add(geoms[1]);
                    geomCollection2.Add(geoms[0]);
                    geoms = geomCollection2;
                }
            }
        }
        return geoms;
    }

    /// <summary>
    /// Returns true only for more than two geoms whose last geom has at least two coordinates,
    /// starting with MoveTo(0,0) and ending with LineTo(0,0).
    /// </summary>
    private bool IsClosedLastGeom(Aspose.Diagram.GeomCollection geoms)
    {
        if (geoms.Count > 2)
        {
            Aspose.Diagram.Geom last = geoms[geoms.Count - 1];
            int count = last.CoordinateCol.Count;
            if (count > 1)
            {
                Aspose.Diagram.Coordinate first = last.CoordinateCol[0];
                Aspose.Diagram.Coordinate end = last.CoordinateCol[count - 1];
                if (first is Aspose.Diagram.MoveTo && end is Aspose.Diagram.LineTo && ((Aspose.Diagram.MoveTo)first).X.Value == 0 && ((Aspose.Diagram.MoveTo)first).Y.Value == 0 && ((Aspose.Diagram.LineTo)end).X.Value == 0 && ((Aspose.Diagram.LineTo)end).Y.Value == 0)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Up to three geoms can always be filled. Otherwise it returns false when any inner geom is
    /// shown and filled but has no line, with both neighbours hidden and the previous one having no
    /// line.
    /// </summary>
    private bool CanFillGeoms(Aspose.Diagram.GeomCollection geoms)
    {
        if (geoms.Count <= 3)
        {
            return true;
        }
        for (int i = 1; i < geoms.Count - 1; i++)
        {
            Aspose.Diagram.Geom previous = geoms[i - 1];
            Aspose.Diagram.Geom geom = geoms[i];
            Aspose.Diagram.Geom next = geoms[i + 1];
            if (previous.NoShow.Value == next.NoShow.Value && previous.NoShow.Value == Aspose.Diagram.BOOL.True && previous.NoLine.Value == Aspose.Diagram.BOOL.True)
            {
                if (geom.NoShow.Value == Aspose.Diagram.BOOL.False && geom.NoFill.Value == Aspose.Diagram.BOOL.False && geom.NoLine.Value == Aspose.Diagram.BOOL.True)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// For example, fills of false, false, true with matching NoLine count as uniform because the
    /// last geom is exempt from the NoFill check. Two geoms with fills false and true do not count
    /// as uniform.
    /// </summary>
    private bool AreGeomsUniform(Aspose.Diagram.GeomCollection geoms)
    {
        if (geoms.Count <= 1)
        {
            return true;
        }
        for (int i = 1; i < geoms.Count; i++)
        {
            Aspose.Diagram.Geom previous = geoms[i - 1];
            Aspose.Diagram.Geom geom = geoms[i];
            // Neighbours that differ in both NoShow and NoFill, or that differ in NoLine, make the
            // collection non-uniform.
            if ((!(geom.NoShow.Value != previous.NoShow.Value) ? false : geom.NoFill.Value != previous.NoFill.Value))
            {
                return false;
            }
            bool matches = geom.NoLine.Value == previous.NoLine.Value && (geom.NoFill.Value == previous.NoFill.Value || geoms.Count > 2 && i == geoms.Count - 1);
            if (!matches)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Adds the shape's text layer and applies the layer color. A shape with no text text falls
    /// back to its fields, but only when it has a master and its parent is a top-level shape.
    /// Otherwise nothing is drawn.
    /// </summary>
    private void DrawText(ShapeView view, Drawing2 target)
    {
        Aspose.Diagram.Text text = view.GetText();
        if ((text == null ? true : text.Value.Text.Length <= 0))
        {
            if (view.GetShape().Fields != null)
            {
                if ((view.GetShape().Fields.Count > 0 ? view.GetShape().MasterShape != null : false))
                {
                    if ((view.GetShape().ParentShape != null ? view.GetShape().ParentShape.ParentShape == null : false))
                    {
                        TextShapeRenderer fieldRenderer = new TextShapeRenderer(view, this.GetDpi(), this.scale, this.defaultFont, this.warningCallback);
                        for (int i = 0; i < view.GetShape().Fields.Count; i++)
                        {
                            Aspose.Diagram.Field field = view.GetShape().Fields[i];
                            // Empty field values, and those for which agea() is true, are skipped.
                            if ((field.Value.agea() ? true : field.Value.Val.Length == 0))
                            {
                                continue;
                            }
                            bool horizontalInVertical = field.ObjectKind.Value == Aspose.Diagram.ObjectKindValue.HorizontalInVertical;
                            fieldRenderer.runBuilder.mrp(field.Value.Val, horizontalInVertical);
                            Drawing2 fieldDrawing = new Drawing2();
                            foreach (TextShape textShape in fieldRenderer.runBuilder.mrv())
                            {
                                // One-dimensional shapes get a background rectangle behind each
                                // text run, using the run's transform. It is added only when the
                                // text background color is not Empty.
                                if (view.IsOneD())
                                {
                                    ShapeGeometry background = ShapeGeometry.FromRectangle(textShape.GetBounds());
                                    background.SetTransform(textShape.GetDocument());
                                    if (view.GetTextBackground() != System.Drawing.Color.Empty)
                                    {
                                        background.SetGeometryTarget(new SolidFillShape(ArgbColor.FromColor(view.GetTextBackground())));
                                        fieldDrawing.Add2(background);
                                    }
                                }
                                fieldDrawing.Add2(textShape);
                            }
                            // Each field gets its own layer with the absolute transform, and the
                            // layer color is applied after the layer is added.
                            fieldDrawing.acoq(view.GetAbsoluteTransform());
                            target.Add2(fieldDrawing);
                            this.ApplyLayerColor(view, fieldDrawing);
                        }
                        return;
                    }
                }
            }
            return;
        }
        TextShapeRenderer textRenderer = new TextShapeRenderer(view, this.GetDpi(), this.scale, this.defaultFont, this.warningCallback);
        Drawing2 textDrawing = textRenderer.BuildDrawing(text);
        // A null result from BuildDrawing means there is nothing to add.
        if (textDrawing == null)
        {
            return;
        }
        target.Add2(textDrawing);
        this.ApplyLayerColor(view, textDrawing);
    }

    /// <summary>
    /// Recolors text with the layer brush or, in preview when there is no brush, with the nqv()
    /// color of the fill style. Only TextShape items directly in the drawing are changed. Nested
    /// drawings are not visited.
    /// </summary>
    private void ApplyLayerColor(ShapeView view, Drawing2 drawing)
    {
        ArgbColor color = null;
        if (view.GetLayerBrush() != (ArgbColor)null)
        {
            color = view.GetLayerBrush();
        }
        if ((color == (ArgbColor)null ? view.IsPreview() : false))
        {
            color = ArgbColor.FromColor(view.GetFillStyle().nqv());
        }
        if (color != (ArgbColor)null)
        {
            for (int i = 0; i < drawing.Count(); i++)
            {
                GeometrySegment item = drawing[i];
                TextShape textShape = item is TextShape ? (TextShape)item : null;
                if (textShape != null)
                {
                    textShape.SetForeColor(color);
                }
            }
        }
    }

    /// <summary>
    /// Keeps shapes whose pin lies in the area, with the X edges inclusive and the Y edges
    /// exclusive. For area (0,0,5,5), a pin at (5,2) is kept while pins at (2,5) and (2,0) are not.
    /// </summary>
    private Aspose.Diagram.ShapeCollection FilterShapesInArea(System.Drawing.RectangleF bounds, Aspose.Diagram.ShapeCollection shapes)
    {
        Aspose.Diagram.ShapeCollection shapeCollection = new Aspose.Diagram.ShapeCollection(null);
        foreach (Aspose.Diagram.Shape shape in shapes)
        {
            if (!(shape.XForm.PinX.Value >= (double)bounds.X & shape.XForm.PinX.Value <= (double)(bounds.X + bounds.Width) & shape.XForm.PinY.Value > (double)bounds.Y) || !(shape.XForm.PinY.Value < (double)(bounds.Y + bounds.Height)))
            {
                continue;
            }
            shapeCollection.Add(shape);
        }
        return shapeCollection;
    }
}
