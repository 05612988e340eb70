/*
 * Records drawing calls as a tree of DrawingElement nodes, then renders that tree either to a
 * bitmap or into an EMF metafile. A bitmap is saved as JPEG, TIFF or another GDI+ format. Each
 * drawing call wraps its content in elements that carry a copy of the current transform and
 * appends them to CurrentGroup. Clip calls append a clipping group and make it the new
 * CurrentGroup, so later drawing nests inside it. BeginPage picks the output path, and both paths
 * call BuildPage, which detaches the tree through EndPage2 for a DocumentRenderer. ConvertToPixels
 * turns page-unit values into points, using OffsetX() as the resolution.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Rendering;
using Font = System.Drawing.Font;

internal sealed class BitmapRenderer : IGraphicsTransformTarget
{
    /// <summary>
    /// Receives a FontSubstitution warning from PrepareTextLayout whenever a requested font fails
    /// the catalog check. It stays null when no options or no callback are given, and then no
    /// warning is sent.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private IWarningCallback warningCallback = null;
    public BitmapRenderer(int width, int height, ImageFormat format, ImageOrPrintOptions options, Stream stream, IStateFlags stateFlags, AbstractTextRenderer textRenderer) : base(width, height, format, options, stream, stateFlags, textRenderer)
    {
        // With null options, the base defaults for smoothing and text hinting stay in place.
        if (options != null)
        {
            // When chci is set, the options' smoothing mode is applied here, and ApplySmoothing
            // then ignores non-forced calls so drawing code cannot override it; chcg does the same
            // for the text hint.
            if (options.chci)
            {
                SmoothingMode(options.SmoothingMode);
            }

            if (options.chcg)
            {
                TextRenderingHint(options.TextRenderingHint);
            }
            warningCallback = options.WarningCallback;
        }
    }

    [BoolFlag(true)]
    public override Bitmap RenderBitmap()
    {
        // Declared outside the try so the finally block disposes it only when FromImage got that
        // far; the bitmap itself is returned and belongs to the caller.
        Graphics graphics = null;
        try
        {
            int pixelWidth = Width;
            int pixelHeight = Height;
            float scaleX = 1f;
            float scaleY = 1f;
            // With chbo set, the bitmap is enlarged to the requested resolution. For example,
            // Width 800, HorizontalResolution 192 and OffsetX() 96 give scaleX 2 and pixelWidth
            // 1600, with the added 0.5 rounding to the nearest pixel.
            if (Options != null && Options.chbo)
            {
                scaleX = Options.HorizontalResolution / OffsetX();
                scaleY = Options.VerticalResolution / OffsetY();
                pixelWidth = (int)(pixelWidth * scaleX + 0.5f);
                pixelHeight = (int)(pixelHeight * scaleY + 0.5f);
            }

            Bitmap bitmap = new Bitmap(pixelWidth, pixelHeight);
            graphics = Graphics.FromImage(bitmap);
            // Color.Empty has all ARGB channels at zero, so the bitmap starts fully transparent
            // rather than white.
            graphics.Clear(Color.Empty);
            graphics.PageUnit = Unit();
            graphics.SmoothingMode = Smoothing();
            graphics.TextRenderingHint = TextHint();
            // The scale is set before any drawing so the whole page tree lands at the enlarged
            // size; with scaling off it stays 1.
            graphics.ScaleTransform(scaleX, scaleY);
            // BuildPage detaches the recorded tree, so the root and current group are null after
            // this call.
            SizedElement page = this.BuildPage();
            DocumentRenderer renderer = new DocumentRenderer(Context);
            // Options may be null here, as the scaling check above allows.
            renderer.bsng(Options != null && Options.EmfRenderSetting == EmfRenderSetting.EmfPlusPrefer);
            renderer.way(page, graphics);
            renderer.psc();
            return bitmap;
        }
        finally
        {
            if (graphics != null)
            {
                graphics.Dispose();
            }
        }
    }

    /// <summary>
    /// Places encoded image bytes by nesting three elements. Outer holds a copy of the current
    /// transform, offset moves to the destination corner, and clipped clips to the source rectangle
    /// and scales it to the destination size. Both rectangles are first converted from page units
    /// to points.
    /// </summary>
    public void DrawEncodedImage(byte[] data, RectangleF destination, RectangleF source, GraphicsUnit unit)
    {
        RectangleF sourceRect = new RectangleF(ConvertToPixels(source.X), ConvertToPixels(source.Y), ConvertToPixels(source.Width), ConvertToPixels(source.Height));
        RectangleF destRect = new RectangleF(ConvertToPixels(destination.X), ConvertToPixels(destination.Y), ConvertToPixels(destination.Width), ConvertToPixels(destination.Height));
        // The image is decoded only to read its width and height; the request keeps the raw bytes,
        // and the decoded image is disposed in the finally block.
        Image image = Image.FromStream(new MemoryStream(data));
        try
        {
            SizeF imageSize = new SizeF(ConvertToPixels(image.Width), ConvertToPixels(image.Height));
            RenderRequest request = new RenderRequest(new PointF(0, 0), imageSize, data);
            DrawingElement outer = new DrawingElement();
            outer.SetTransform(Transform2.agey().Clone());
            DrawingElement offset = new DrawingElement();
            offset.SetTransform(new Matrix(1, 0, 0, 1, destRect.X, destRect.Y));
            DrawingElement clipped = new DrawingElement();
            clipped.SetClip(FilledShape.qks(sourceRect));
            Matrix scale = new Matrix();
            // Matrix.Translate prepends by default, so points are first shifted by the source
            // origin and then scaled. For example, a source of (10, 10, 50, 50) drawn into a 100
            // by 100 destination gives a factor of 2, taking (10, 10) to (0, 0) and (60, 60) to
            // (100, 100). The offset element then moves them to the destination corner.
            scale.Scale(destRect.Width / sourceRect.Width, destRect.Height / sourceRect.Height);
            scale.Translate(-sourceRect.X, -sourceRect.Y);
            clipped.SetTransform(scale);
            clipped.ahqk(request);
            offset.ahqk(clipped);
            outer.ahqk(offset);
            CurrentGroup.ahqk(outer);
        }
        finally
        {
            if (image != null)
            {
                ((IDisposable)image).Dispose();
            }
        }
    }

    /// <summary>
    /// Null images are ignored. Metafiles use the same offset, clip and scale nesting as
    /// DrawEncodedImage, so they stay vector data. Other images are cropped to the source rectangle
    /// into a new raster stream and placed at the destination without a clip.
    /// </summary>
    public override void DrawImage(Image image, Rectangle destination, int srcX, int srcY, int srcWidth, int srcHeight, GraphicsUnit unit)
    {
        if (image == null)
        {
            return;
        }

        if (image is System.Drawing.Imaging.Metafile)
        {
            RectangleF sourceRect = new RectangleF(ConvertToPixels(srcX), ConvertToPixels(srcY), ConvertToPixels(srcWidth), ConvertToPixels(srcHeight));
            Stream stream = ToStream(image);
            SizeF imageSize = new SizeF(ConvertToPixels(image.Width), ConvertToPixels(image.Height));
            // The stream is rewound so the request reads it from the start, and it is closed right
            // after the request is built.
            stream.Position = 0;
            RenderRequest request = RenderRequest.azqg(new PointF(0f, 0f), imageSize, stream);
            stream.Close();
            RectangleF destRect = new RectangleF(ConvertToPixels(destination.X), ConvertToPixels(destination.Y), ConvertToPixels(destination.Width), ConvertToPixels(destination.Height));
            DrawingElement outer = new DrawingElement();
            outer.SetTransform(Transform2.agey().Clone());
            DrawingElement offset = new DrawingElement();
            offset.SetTransform(new Matrix(1, 0, 0, 1, destRect.X, destRect.Y));
            DrawingElement clipped = new DrawingElement();
            clipped.SetClip(FilledShape.qks(sourceRect));
            Matrix scale = new Matrix();
            scale.Scale(destRect.Width / sourceRect.Width, destRect.Height / sourceRect.Height);
            scale.Translate(-sourceRect.X, -sourceRect.Y);
            clipped.SetTransform(scale);
            clipped.ahqk(request);
            offset.ahqk(clipped);
            outer.ahqk(offset);
            CurrentGroup.ahqk(outer);
            return;
        }

        // The source rectangle is copied onto a bitmap of srcWidth by srcHeight at origin 0, 0, so
        // only that crop is encoded. Source coordinates stay in image pixels, while the
        // destination goes through ConvertToPixels.
        Stream bitmapStream = RenderToPngStream(image, new RectangleF(0f, 0f, srcWidth, srcHeight), new RectangleF(srcX, srcY, srcWidth, srcHeight));
        RenderRequest bitmapRequest = RenderRequest.azqg(new PointF(ConvertToPixels(destination.X), ConvertToPixels(destination.Y)), new SizeF(ConvertToPixels(destination.Width), ConvertToPixels(destination.Height)), bitmapStream);
        bitmapStream.Close();
        DrawingElement element = new DrawingElement();
        element.SetTransform(Transform2.agey().Clone());
        element.ahqk(bitmapRequest);
        CurrentGroup.ahqk(element);
    }

    public override void FillRegion(Brush brush, Region region)
    {
        FilledShape shape = PathConverter.ConvertRegion(region, this);
        shape.SetTransform(Transform2.agey().Clone());
        // A null brush still records the shape, only without calling qkl on it.
        if (brush != null)
        {
            shape.qkl(bkyi(brush));
        }

        CurrentGroup.ahqk(shape);
    }

    /// <summary>
    /// Clips nest rather than combine. Each call appends a clipping group and makes it
    /// CurrentGroup, so everything drawn afterwards lies inside every earlier clip too, which
    /// amounts to an intersection.
    /// </summary>
    protected override void IntersectRegion(Region region, CombineMode mode)
    {
        Region clip = region;
        Transform2.agex(clip);
        FilledShape shape = PathConverter.ConvertRegion(clip, this);
        shape.SetTransform(Transform2.agey().Clone());
        DrawingElement group = new DrawingElement();
        group.SetClip(shape);
        CurrentGroup.ahqk(group);
        CurrentGroup = group;
    }

    /// <summary>
    /// Builds the same nested clipping group as IntersectRegion, but converts the path with
    /// ConvertPathWithUnits; the Region handed to agex is built from the same path.
    /// </summary>
    public override void SetClip(GraphicsPath path, CombineMode mode)
    {
        Transform2.agex(new Region(path));
        FilledShape shape = PathConverter.ConvertPathWithUnits(path, this);
        shape.SetTransform(Transform2.agey().Clone());
        DrawingElement group = new DrawingElement();
        group.SetClip(shape);
        CurrentGroup.ahqk(group);
        CurrentGroup = group;
    }

    /// <summary>
    /// Infinite width and height mean there is no layout box. The text gets no clip and, with a
    /// null format, left and top alignment, so it starts at the point.
    /// </summary>
    public void DrawString(string text, Font font, Brush brush, PointF point, bool alignToBaseline)
    {
        this.DrawTextCore(text, font, brush, point.X, point.Y, float.PositiveInfinity, float.PositiveInfinity, null, alignToBaseline);
    }

    /// <summary>
    /// Layout-box text always uses baseline mode, so the lines' origin sits at top plus
    /// layout.axpc.
    /// </summary>
    protected override void DrawStringLayout(string text, Font font, Brush brush, float x, float y, float width, float height, StringFormat format)
    {
        this.DrawTextCore(text, font, brush, x, y, width, height, format, true);
    }

    /// <summary>
    /// Lays the text out, shifts it inside the optional box by the cell's alignment, and appends
    /// three nested elements to CurrentGroup. Outer holds the current transform, clip holds the
    /// optional box clip, and lines holds the laid-out text moved to its position.
    /// </summary>
    private void DrawTextCore(string text, Font font, Brush brush, float x, float y, float width, float height, StringFormat format, bool alignToBaseline)
    {
        // Null or empty text draws nothing and skips the argument checks below, so a null brush or
        // font raises no error in that case.
        if (text == null || text.Length == 0)
        {
            return;
        }

        if (brush == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301182392));
        }

        if (font == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301182395));
        }

        if (format != null && (format.FormatFlags & StringFormatFlags.DirectionVertical) != 0)
        {
            throw new ArgumentNullException(StringTable.xjd(-301182030));
        }

        // The cell model receives the alignment set by PrepareTextLayout, and the offsets below
        // read it back.
        WorksheetCellModel cell = new WorksheetCellModel();
        JustifiedLayout layout = this.PrepareTextLayout(cell, text, font, brush, x, y, width, height, format);
        float boxHeight;
        float boxWidth;
        // Without a box both sizes are 0, so centred or far-aligned text is shifted back from the
        // anchor by half or all of its own size.
        if (float.IsPositiveInfinity(width))
        {
            boxWidth = boxHeight = 0;
        }
        else
        {
            boxWidth = ConvertToPixels(width);
            boxHeight = ConvertToPixels(height);
        }

        float offsetX = 0;
        float offsetY = 0;
        // layout.axpc serves as the text height and axpb as the text width. For example, a
        // 100-point box with 40-point-wide text gives offsetX 30 when centred and 60 when
        // right-aligned.
        if (cell.VerticalAlign() == TextAlignmentType.Center)
        {
            offsetY = (boxHeight - layout.axpc) / 2;
        }
        else if (cell.VerticalAlign() == TextAlignmentType.Bottom)
        {
            offsetY = boxHeight - layout.axpc;
        }
        else if (cell.VerticalAlign() == TextAlignmentType.Top)
        {
            offsetY = 0;
        }

        if (cell.HorizontalAlign() == TextAlignmentType.Center)
        {
            offsetX = (boxWidth - layout.axpb) / 2;
        }
        else if (cell.HorizontalAlign() == TextAlignmentType.Right)
        {
            offsetX = boxWidth - layout.axpb;
        }
        else if (cell.HorizontalAlign() == TextAlignmentType.Left)
        {
            offsetX = 0;
        }

        float left = ConvertToPixels(x) + offsetX;
        float top = ConvertToPixels(y) + offsetY;
        DrawingElement outer = new DrawingElement();
        outer.SetTransform(Transform2.agey().Clone());
        DrawingElement lines = new DrawingElement();
        layout.tii(lines);
        float baseline;
        // In baseline mode the origin is at top plus axpc. Otherwise it is at top plus argp of the
        // first FontHeightCalculator in axpf, or at top itself when that list is empty.
        if (alignToBaseline)
        {
            baseline = top + layout.axpc;
        }
        else
        {
            baseline = top;
            if (layout.axpf.Count > 0)
            {
                baseline += ((FontHeightCalculator)layout.axpf[0]).argp;
            }
        }

        lines.SetTransform(new Matrix(1, 0, 0, 1, left, baseline));
        DrawingElement clip = new DrawingElement();
        // The clip rectangle uses the unshifted box corner, so text pushed outside the box by
        // alignment is cut off. NoClip, or a box of zero size, leaves the clip element without a
        // clip.
        if (boxWidth > 0 && boxHeight > 0)
        {
            if (format == null || (format.FormatFlags & StringFormatFlags.NoClip) == 0)
            {
                clip.SetClip(new FilledShape(new RectangleF(ConvertToPixels(x), ConvertToPixels(y), boxWidth, boxHeight)));
            }
        }

        clip.ahqk(lines);
        outer.ahqk(clip);
        CurrentGroup.ahqk(outer);
    }

    /// <summary>
    /// Builds a one-run worksheet cell from a GDI+ font, brush and format, and hands it to
    /// RendererFactory to lay out within width and height. If FontCatalog reports the font cannot
    /// render the text, Context's substitute name is used, or failing that the catalog's fallback
    /// metrics. The original name is kept if neither exists, and the warning is sent in every such
    /// case.
    /// </summary>
    internal JustifiedLayout PrepareTextLayout(WorksheetCellModel cell, string text, Font font, Brush brush, float x, float y, float width, float height, StringFormat format)
    {
        string fontName = font.Name;
        if (!FontCatalog.atnc().aucb(fontName, font.Style, text))
        {
            string substitute = Context.RenderFormatted(fontName, font.Style, text);
            if (substitute == null)
            {
                FontMetrics metrics = FontCatalog.atnc().amyb(font.Style, text);
                if (metrics != null)
                {
                    fontName = metrics.GetFontName();
                }
            }
            else
            {
                fontName = substitute;
            }

            if (warningCallback != null)
            {
                warningCallback.Warning(new WarningInfo(ExceptionType.FontSubstitution, TextHelpers.DescribeFont(font)));
            }
        }

        ArrayList runs = new ArrayList();
        RichTextRun run = new RichTextRun();
        runs.Add(run);
        string runText;
        runText = text;
        // One string-table sequence in the text is replaced by another before the run text is set.
        runText = runText.Replace(StringTable.xjd(-301182066), StringTable.xjd(-301373166));
        run.buxy = TextHelpers.ReverseIfMatch(runText);
        Aspose.Cells.Font cellFont = new Aspose.Cells.Font(null, null, true);
        cellFont.cetl(fontName, true, FontSchemeType.None);
        cellFont.cfet(this.GetFontSizeInPoints(font));
        // A solid brush's colour is copied with its alpha, and cfer receives 1 - A/255, so alpha
        // 255 gives 0 and alpha 0 gives 1. Any other kind of brush renders the text black.
        if (brush != null && brush is SolidBrush)
        {
            Color color = (brush as SolidBrush).Color;
            cellFont.Color = Color.FromArgb(color.ToArgb());
            cellFont.cfer(1.0 - (color.A / 255.0));
        }
        else
        {
            cellFont.Color = Color.Black;
        }

        if ((font.Style & FontStyle.Bold) != 0)
        {
            cellFont.IsBold = true;
        }

        if ((font.Style & FontStyle.Italic) != 0)
        {
            cellFont.IsItalic = true;
        }

        if ((font.Style & FontStyle.Underline) != 0)
        {
            cellFont.Underline = FontUnderlineType.Single;
        }

        if ((font.Style & FontStyle.Strikeout) != 0)
        {
            cellFont.IsStrikeout = true;
            cellFont.StrikeType = TextStrikeType.Single;
        }

        run.buxz = cellFont;
        FontScale.axpv(runs, false);
        cell.CellStyle(new Style());
        // Wrapping is on only when a format is given without NoWrap, so a null format never wraps;
        // LineLimit sets aotr.
        cell.CellStyle().IsTextWrapped = format != null && (format.FormatFlags & StringFormatFlags.NoWrap) == 0;
        cell.aotr = format != null && (format.FormatFlags & StringFormatFlags.LineLimit) != 0;
        // Right-to-left swaps the horizontal meaning of Near and Far: Near maps to Right and Far
        // to Left.
        bool isRightToLeft = format != null && (format.FormatFlags & StringFormatFlags.DirectionRightToLeft) != 0;
        if (format != null)
        {
            if (format.Alignment == StringAlignment.Center)
            {
                cell.HorizontalAlign(TextAlignmentType.Center);
            }
            else if (format.Alignment == StringAlignment.Far)
            {
                if (isRightToLeft)
                {
                    cell.HorizontalAlign(TextAlignmentType.Left);
                }
                else
                {
                    cell.HorizontalAlign(TextAlignmentType.Right);
                }
            }
            else if (format.Alignment == StringAlignment.Near)
            {
                if (isRightToLeft)
                {
                    cell.HorizontalAlign(TextAlignmentType.Right);
                }
                else
                {
                    cell.HorizontalAlign(TextAlignmentType.Left);
                }
            }

            if (format.LineAlignment == StringAlignment.Center)
            {
                cell.VerticalAlign(TextAlignmentType.Center);
            }
            else if (format.LineAlignment == StringAlignment.Far)
            {
                cell.VerticalAlign(TextAlignmentType.Bottom);
            }
            else if (format.LineAlignment == StringAlignment.Near)
            {
                cell.VerticalAlign(TextAlignmentType.Top);
            }
        }
        else
        {
            // Without a format, the text is anchored left and top.
            cell.HorizontalAlign(TextAlignmentType.Left);
            cell.VerticalAlign(TextAlignmentType.Top);
        }

        cell.Items(runs);
        cell.IsDirty(false);
        double[] ratios = new double[]
        { 1, 1
           };
        return RendererFactory.CreateRenderer(cell, width, height, 1, ratios);
    }

    /// <summary>
    /// Returns the font size in points multiplied by UnitScale. Point sizes pass through. Pixel,
    /// Display and World sizes are converted at OffsetX() dpi, so 16 at 96 dpi becomes 12. Every
    /// other unit throws NotSupportedException, so the starting value of 10 is overwritten on every
    /// path that returns.
    /// </summary>
    private float GetFontSizeInPoints(Font font)
    {
        float size = 10;
        if (font.Unit == GraphicsUnit.Point)
        {
            size = font.Size;
        }
        else if (font.Unit == GraphicsUnit.Pixel || font.Unit == GraphicsUnit.Display || font.Unit == GraphicsUnit.World)
        {
            size = (float)UnitConverter2.PixelsToPointsAtDpi((double)font.Size, (double)OffsetX());
        }
        else
        {
            throw new NotSupportedException();
        }

        return size * UnitScale;
    }

    /// <summary>
    /// Encodes the whole image into a stream and records a request at the converted position and
    /// size; unlike DrawImage, it does not crop.
    /// </summary>
    protected override void DrawImageAt(float x, float y, float width, float height, Image image)
    {
        if (image == null)
        {
            return;
        }

        Stream stream;
        // Metafiles and MemoryBmp images are re-rendered by ToStream. Other images are saved in
        // their own format, and if that save throws, ToStream is used instead.
        if (image is System.Drawing.Imaging.Metafile)
        {
            stream = ToStream(image);
        }
        else if (System.Drawing.Imaging.ImageFormat.MemoryBmp.Equals(image.RawFormat))
        {
            stream = ToStream(image);
        }
        else
        {
            try
            {
                stream = new MemoryStream();
                image.Save(stream, image.RawFormat);
            }
            catch
            {
                stream = ToStream(image);
            }
        }

        RenderRequest request = RenderRequest.azqg(new PointF(ConvertToPixels(x), ConvertToPixels(y)), new SizeF(ConvertToPixels(width), ConvertToPixels(height)), stream);
        // The stream is disposed as soon as the request has been built.
        stream.Dispose();
        DrawingElement element = new DrawingElement();
        element.SetTransform(Transform2.agey().Clone());
        element.ahqk(request);
        CurrentGroup.ahqk(element);
    }

    /// <summary>
    /// Converts a value in the current page unit to points. Pixel-like units use the given dpi, so
    /// 96 at 96 dpi is 72. Inch multiplies by 72, and Document, at 1/300 inch, multiplies by
    /// 72/300, so 300 becomes 72. Point is returned unchanged, and an unlisted value throws with
    /// the unit name appended to the message.
    /// </summary>
    internal override float ConvertUnits(float value, float dpi)
    {
        GraphicsUnit unit = Unit();
        switch (unit)
        {
            case GraphicsUnit.World:
            case GraphicsUnit.Display:
            case GraphicsUnit.Pixel:
                return (float)UnitConverter2.PixelsToPointsAtDpi((double)value, (double)dpi);
            case GraphicsUnit.Point:
                return value;
            case GraphicsUnit.Inch:
                return (float)UnitConverter2.InchesToPoints((double)value);
            case GraphicsUnit.Document:
                return value * 72f / 300f;
            case GraphicsUnit.Millimeter:
                return (float)UnitConverter2.CentimetersToPoints((double)value);
            default:
                throw new NotSupportedException(StringTable.xjd(-301182075) + Unit().ToString());
        }
    }

    /// <summary>
    /// Converts points to pixels at the given dpi, the reverse of the pixel case of ConvertUnits.
    /// </summary>
    internal override float ConvertDimension(float value, float dpi)
    {
        return (float)UnitConverter2.PointsToPixelsAtDpi((double)value, (double)dpi);
    }

    /// <summary>
    /// Uses OffsetX() as the dpi for every value, including vertical ones.
    /// </summary>
    internal override float ConvertToPixels(float value)
    {
        return ConvertUnits(value, OffsetX());
    }

    internal override float ConvertToPixelsAlt(float value)
    {
        return ConvertDimension(value, OffsetX());
    }

    /// <summary>
    /// Detaches and returns the recorded tree, leaving RootGroup and CurrentGroup null, and the
    /// caller owns the returned root. When Sink is set, the method first applies a scale from the
    /// system dpi to a new bitmap's resolution, passes the current transform to bkyi, and resets
    /// Sink.
    /// </summary>
    public override DrawingElement EndPage2()
    {
        if (Sink != null)
        {
            Bitmap probe = new Bitmap(1, 1);
            int dpi = UnitConverter3.GetDpi();
            float scaleX = 1f;
            float scaleY = 1f;
            // The 1 by 1 probe only supplies the resolution a new Bitmap gets, and when cbpb
            // reports true for it the scale stays 1. For example, a system dpi of 120 against a
            // probe resolution of 96 gives 1.25.
            if (!Aspose.Cells.CellsHelper.cbpb(probe))
            {
                scaleX = dpi / probe.HorizontalResolution;
                scaleY = dpi / probe.VerticalResolution;
            }

            ScaleTransform(scaleX, scaleY);
            probe.Dispose();
            bkyi(Transform2.agey());
            Sink.Reset();
        }

        DrawingElement root = RootGroup;
        CurrentGroup = null;
        RootGroup = null;
        return root;
    }

    /// <summary>
    /// Wraps the detached tree in a page sized in points, so 800 by 600 pixels at 96 dpi on both
    /// axes give 600 by 450 points. It must run after all drawing, since EndPage2 clears the
    /// groups.
    /// </summary>
    private SizedElement BuildPage()
    {
        float pageWidth = (float)UnitConverter2.PixelsToPointsAtDpi((double)Width, (double)OffsetX());
        float pageHeight = (float)UnitConverter2.PixelsToPointsAtDpi((double)Height, (double)OffsetY());
        SizedElement page = new SizedElement(new SizeF(pageWidth, pageHeight));
        page.ahqk(EndPage2());
        return page;
    }

    /// <summary>
    /// Produces the whole output: EMF goes through RenderEmf and every other format through
    /// RenderRaster, both writing to OutputStream.
    /// </summary>
    public override void BeginPage()
    {
        if (OutputFormat.Equals(ImageFormat.Emf))
        {
            RenderEmf();
            return;
        }

        this.RenderRaster();
        return;
    }

    private void RenderRaster()
    {
        Bitmap bitmap = this.RenderBitmap();
        // JPEG is saved with the quality from the options and TIFF through PageWriter; other
        // formats use Bitmap.Save with OutputFormat.
        if (OutputFormat.Equals(ImageFormat.Jpeg))
        {
            this.SaveJpeg(bitmap, OutputStream);
            bitmap.Dispose();
        }
        else if (OutputFormat.Equals(ImageFormat.Tiff))
        {
            this.SaveTiff(bitmap, OutputStream);
        }
        else
        {
            bitmap.Save(OutputStream, OutputFormat);
            bitmap.Dispose();
        }
    }

    private void SaveJpeg(Bitmap bitmap, Stream stream)
    {
        ImageOrPrintOptions options = Options;
        // Quality outside 0 to 100 throws before anything is encoded.
        if (options.Quality < 0 || options.Quality > 100)
        {
            throw new ArgumentOutOfRangeException(StringTable.xjd(-301181990));
        }

        EncoderParameter quality = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, options.Quality);
        // The encoder is looked up by a MIME type from the string table; FindEncoder returns null
        // when no installed encoder matches.
        ImageCodecInfo codec = this.FindEncoder(StringTable.xjd(-301380750));
        EncoderParameters parameters = new EncoderParameters(1);
        parameters.Param[0] = quality;
        bitmap.Save(stream, codec, parameters);
    }

    private void SaveTiff(Bitmap bitmap, Stream stream)
    {
        PageWriter writer = PageWriter.Create(Options, 0, false, stream);
        writer.WriteBitmap(bitmap);
        writer.Dispose();
    }

    /// <summary>
    /// Searches the installed GDI+ encoders in order with an exact, case-sensitive MIME comparison
    /// and returns the first match, or null.
    /// </summary>
    private ImageCodecInfo FindEncoder(string mimeType)
    {
        ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
        for (int index = 0; index < encoders.Length; index++)
        {
            if (encoders[index].MimeType == mimeType)
            {
                return encoders[index];
            }
        }

        return null;
    }

    /// <summary>
    /// Records the page into an EMF on OutputStream. A 1 by 1 bitmap at DpiX on both axes supplies
    /// the device context that the Metafile constructor needs, and the frame is Width by Height
    /// pixels.
    /// </summary>
    private void RenderEmf()
    {
        Bitmap bitmap = null;
        Graphics referenceGraphics = null;
        IntPtr hdc = IntPtr.Zero;
        Metafile metafile = null;
        Graphics metafileGraphics = null;
        try
        {
            bitmap = new Bitmap(1, 1);
            bitmap.SetResolution(DpiX, DpiX);
            referenceGraphics = Graphics.FromImage(bitmap);
            hdc = referenceGraphics.GetHdc();
            metafile = new Metafile(OutputStream, hdc, new RectangleF(0, 0, Width, Height), MetafileFrameUnit.Pixel, EmfType.EmfOnly);
            metafileGraphics = Graphics.FromImage(metafile);
            SizedElement page = this.BuildPage();
            DocumentRenderer renderer = new DocumentRenderer(Context);
            renderer.way(page, metafileGraphics);
            renderer.psc();
            return;
        }
        catch (Exception ex)
        {
            // A failure is passed to ReportException and not rethrown, so BeginPage returns
            // normally even when rendering fails.
            ExceptionFormatter.ReportException(ex);
            return;
        }
        finally
        {
            // Disposal runs in reverse order of creation. The metafile's graphics goes before the
            // metafile, and the device context is released before its graphics is disposed.
            if (metafileGraphics != null)
            {
                metafileGraphics.Dispose();
            }

            if (metafile != null)
            {
                metafile.Dispose();
            }

            if (referenceGraphics != null)
            {
                if (hdc != IntPtr.Zero)
                {
                    referenceGraphics.ReleaseHdc(hdc);
                }

                referenceGraphics.Dispose();
            }

            if (bitmap != null)
            {
                bitmap.Dispose();
            }
        }
    }

    /// <summary>
    /// Turns an image into a stream. Metafiles are first re-recorded as EMF+ dual at their own
    /// size. If that throws, the exception is swallowed and they are rasterised through
    /// RenderToPngStream, like all other images.
    /// </summary>
    internal static Stream ToStream(Image image)
    {
        if (image is System.Drawing.Imaging.Metafile)
        {
            try
            {
                return RenderToMetafileStream(image, new RectangleF(0, 0, image.Width, image.Height), RectangleF.Empty);
            }
            catch
            {
            }
        }

        return RenderToPngStream(image, new RectangleF(0, 0, image.Width, image.Height), RectangleF.Empty);
    }

    /// <summary>
    /// Redraws the image into bounds on a new EMF+ dual metafile held in a MemoryStream, which the
    /// caller then owns. A non-empty source rectangle limits the drawing to that part of the image.
    /// The graphics is disposed before nbt runs on the stream, with the bounds size truncated to
    /// integers and CellsHelper.DPI.
    /// </summary>
    internal static Stream RenderToMetafileStream(Image image, RectangleF bounds, RectangleF source)
    {
        Bitmap bitmap = null;
        Graphics referenceGraphics = null;
        IntPtr hdc = IntPtr.Zero;
        Metafile metafile = null;
        try
        {
            bitmap = new Bitmap(1, 1);
            referenceGraphics = Graphics.FromImage(bitmap);
            hdc = referenceGraphics.GetHdc();
            MemoryStream output = new MemoryStream();
            metafile = new Metafile(output, hdc, bounds, MetafileFrameUnit.Pixel, EmfType.EmfPlusDual);
            Graphics metafileGraphics = Graphics.FromImage(metafile);
            if (source.IsEmpty)
            {
                metafileGraphics.DrawImage(image, bounds);
            }
            else
            {
                metafileGraphics.DrawImage(image, bounds, source, GraphicsUnit.Pixel);
            }

            metafileGraphics.Dispose();
            float dpi = Aspose.Cells.CellsHelper.DPI;
            DisplayGraphics.nbt(output, (int)bounds.Width, (int)bounds.Height, dpi, dpi);
            return output;
        }
        finally
        {
            if (metafile != null)
            {
                metafile.Dispose();
            }

            if (referenceGraphics != null)
            {
                if (hdc != IntPtr.Zero)
                {
                    referenceGraphics.ReleaseHdc(hdc);
                }

                referenceGraphics.Dispose();
            }

            if (bitmap != null)
            {
                bitmap.Dispose();
            }
        }
    }

    /// <summary>
    /// Draws the image, or only its source rectangle when that is not empty, onto a new bitmap of
    /// the bounds size truncated to integers. JPEG sources get a white background and are
    /// re-encoded as JPEG; everything else becomes PNG. The image's resolution is copied unless
    /// cbpb reports true for it.
    /// </summary>
    internal static Stream RenderToPngStream(Image image, RectangleF bounds, RectangleF source)
    {
        MemoryStream output = new MemoryStream();
        Bitmap bitmap = new Bitmap((int)bounds.Width, (int)bounds.Height);
        if (!Aspose.Cells.CellsHelper.cbpb(image))
        {
            bitmap.SetResolution(image.HorizontalResolution, image.VerticalResolution);
        }

        using (Graphics graphics = Graphics.FromImage(bitmap))
        {
            if (image.RawFormat.Equals(ImageFormat.Jpeg))
            {
                graphics.Clear(Color.White);
            }

            if (source.IsEmpty)
            {
                graphics.DrawImage(image, bounds);
            }
            else
            {
                graphics.DrawImage(image, bounds, source, GraphicsUnit.Pixel);
            }
        }

        if (image.RawFormat.Equals(ImageFormat.Jpeg))
        {
            bitmap.Save(output, ImageFormat.Jpeg);
        }
        else
        {
            bitmap.Save(output, ImageFormat.Png);
        }

        bitmap.Dispose();
        return output;
    }

    /// <summary>
    /// A non-forced call is ignored when the options fixed the smoothing mode through chci, so the
    /// value set in the constructor survives.
    /// </summary>
    public override void ApplySmoothing(SmoothingMode mode, bool force)
    {
        if (force || Options == null || !Options.chci)
        {
            SmoothingMode(mode);
        }
    }

    /// <summary>
    /// Follows the same rule as ApplySmoothing, using chcg for the text hint.
    /// </summary>
    public override void ApplyTextHinting(TextRenderingHint hint, bool force)
    {
        if (force || Options == null || !Options.chcg)
        {
            TextRenderingHint(hint);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override SmoothingMode Smoothing()
    {
        return base.Smoothing();
    }

    /// <summary>
    /// Besides storing the mode in the base class, it sets it on CurrentGroup, which must be
    /// non-null here, including when called from the constructor.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override void SmoothingMode(SmoothingMode mode)
    {
        base.SmoothingMode(mode);
        CurrentGroup.SetSmoothingMode(mode);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override TextRenderingHint TextHint()
    {
        return base.TextHint();
    }

    /// <summary>
    /// Like the smoothing setter, it also records the hint on CurrentGroup.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override void TextRenderingHint(TextRenderingHint hint)
    {
        base.TextRenderingHint(hint);
        CurrentGroup.SetTextRenderingHint(hint);
    }
}
