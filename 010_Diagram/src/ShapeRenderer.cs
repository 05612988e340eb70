/*
 * Draws a tree of text, geometry and image nodes onto a GDI+ Graphics by acting as the visitor
 * that each node calls back. The public Render methods switch the surface to points at scale 1,
 * can prepend an offset and scale transform, and then let the segment drive the Visit and Leave
 * callbacks. Path callbacks go to one shared PathGeometryBuilder, and its path is filled and
 * stroked when a ShapeGeometry is left. Each node's PushState must be matched by a PopState, which
 * restore the transform and clip from two stacks. WMF images are loaded as drawings and visited by
 * this same renderer, with plain bitmap drawing as the fallback.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections;

[NameHint("Manual by design.")]
internal class ShapeRenderer : NodeVisitor
{
    /// <summary>
    /// Shared by DrawString and AddString, so filled text and outlined text are laid out with the
    /// same typographic settings.
    /// </summary>
    private static readonly StringFormat stringFormat;

    /// <summary>
    /// Holds the current path between a geometry's Visit and Leave, and is also used by PushState
    /// to build clip paths.
    /// </summary>
    private readonly PathGeometryBuilder pathBuilder = new PathGeometryBuilder();
    /// <summary>
    /// Holds cloned matrices pushed by PushState and restored by PopState.
    /// </summary>
    private readonly Stack transformStack = new Stack();
    /// <summary>
    /// Holds Region objects taken from graphics.Clip; each is disposed once it has been put back.
    /// </summary>
    private readonly Stack clipStack = new Stack();
    /// <summary>
    /// Assigned by Render, so the visitor callbacks only work when they are reached through Render.
    /// </summary>
    private Graphics graphics;
    private bool suppressed;
    /// <summary>
    /// Only valid inside Render's using block, which disposes it after the segment has been
    /// applied.
    /// </summary>
    private PrivateFontRegistry fontRegistry;

    private static string reversePattern;

    static ShapeRenderer()
    {
        // Text that matches this pattern, ignoring case, is drawn with its characters reversed in
        // Visit(TextShape).
        reversePattern = StringTable.GetString2(-231461258);
        stringFormat = new StringFormat(StringFormat.GenericTypographic);
        stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
    }

    public ShapeRenderer()
    {
    }

    public void Render(GeometrySegment segment, Graphics graphics)
    {
        if (segment == null)
        {
            throw new System.ArgumentNullException(StringTable.GetString2(-231461337));
        }

        if (graphics == null)
        {
            throw new System.ArgumentNullException(StringTable.GetString2(-231461318));
        }

        // Shape coordinates are converted to points (value times 72), so the surface works in
        // points at scale 1 while drawing, and the caller's unit and scale are put back
        // afterwards.
        GraphicsUnit pageUnit = graphics.PageUnit;
        graphics.PageUnit = GraphicsUnit.Point;
        float pageScale = graphics.PageScale;
        graphics.PageScale = 1f;
        this.graphics = graphics;
        using (this.fontRegistry = new PrivateFontRegistry())
        {
            segment.Apply(this);
        }

        graphics.PageScale = pageScale;
        graphics.PageUnit = pageUnit;
    }

    /// <summary>
    /// Returns the drawn size in the caller's page units times scale. For example, with PageUnit
    /// Point, PageScale 2, size (72,36) and scale 3, one unit is (2,2) points, so scaledSize is
    /// (36,18) and the result is (108,54).
    /// </summary>
    public SizeF RenderScaled(GeometrySegment segment, SizeF size, Graphics graphics, float x, float y, float scale)
    {
        if (segment == null)
        {
            throw new System.ArgumentNullException(StringTable.GetString2(-231461363));
        }

        if (graphics == null)
        {
            throw new System.ArgumentNullException(StringTable.GetString2(-231461376));
        }

        if (scale <= 0f)
        {
            throw new System.ArgumentOutOfRangeException(StringTable.GetString2(-231461349));
        }

        Matrix transform = CreateOffsetTransform(graphics, x, y);
        // Prepending the scale means it acts on shape coordinates before the offset translation,
        // so x and y are not scaled.
        transform.Scale(scale, scale, MatrixOrder.Prepend);
        Matrix previous = graphics.Transform;
        graphics.Transform = transform;
        this.Render(segment, graphics);
        graphics.Transform = previous;
        // This runs after Render has restored the caller's page unit, so the conversion uses the
        // caller's units.
        PointF scaledSize = FromPoints(size.ToPointF(), graphics);
        return new SizeF(scaledSize.X * scale, scaledSize.Y * scale);
    }

    /// <summary>
    /// Picks the largest uniform scale at which size fits inside the width by height box, draws at
    /// that scale and returns it.
    /// </summary>
    public float RenderToFit(GeometrySegment segment, SizeF size, Graphics graphics, float x, float y, float width, float height)
    {
        if (segment == null)
        {
            throw new System.ArgumentNullException(StringTable.GetString2(-231461138));
        }

        if (graphics == null)
        {
            throw new System.ArgumentNullException(StringTable.GetString2(-231461151));
        }

        if (width <= 0f)
        {
            throw new System.ArgumentOutOfRangeException(StringTable.GetString2(-231461132));
        }

        if (height <= 0f)
        {
            throw new System.ArgumentOutOfRangeException(StringTable.GetString2(-231461169));
        }

        float scale;
        Matrix transform = CreateOffsetTransform(graphics, x, y);
        float scaleX;
        float scaleY;
        Matrix previous;
        PointF area = ToPoints(new PointF(width, height), graphics);
        scaleX = area.X / size.Width;
        scaleY = area.Y / size.Height;
        // Taking the smaller ratio keeps the aspect ratio. For example, with PageUnit Point and
        // PageScale 1, a 144x72 box and a 100x100 size give 1.44 and 0.72, so the scale is 0.72.
        scale = System.Math.Min(scaleX, scaleY);
        transform.Scale(scale, scale, MatrixOrder.Prepend);
        previous = graphics.Transform;
        graphics.Transform = transform;
        this.Render(segment, graphics);
        graphics.Transform = previous;
        return scale;
    }

    /// <summary>
    /// The caller's transform offset is in the caller's page units, but drawing happens in points.
    /// The offset is therefore converted to points, the linear part is kept, and x,y is prepended
    /// as a translation in the transformed space.
    /// </summary>
    private static Matrix CreateOffsetTransform(Graphics graphics, float x, float y)
    {
        Matrix current = graphics.Transform;
        PointF offset = ToPoints(new PointF(current.OffsetX, current.OffsetY), graphics);
        float[] elements = current.Elements;
        Matrix result = new Matrix(elements[0], elements[1], elements[2], elements[3], offset.X, offset.Y);
        PointF origin = ToPoints(new PointF(x, y), graphics);
        result.Translate(origin.X, origin.Y, MatrixOrder.Prepend);
        return result;
    }

    /// <summary>
    /// Converts a value from the current page unit to points and then multiplies it by PageScale.
    /// World and Point need no unit conversion, and any unit not listed throws.
    /// </summary>
    private static PointF ToPoints(PointF value, Graphics graphics)
    {
        switch (graphics.PageUnit)
        {
            case GraphicsUnit.Inch:
                {
                    value.X = (float) UnitConverter2.InchesToPoints(value.X);
                    value.Y = (float) UnitConverter2.InchesToPoints(value.Y);
                    break;
                }

            case GraphicsUnit.Millimeter:
                {
                    value.X = (float) UnitConverter2.CentimetresToPoints(value.X);
                    value.Y = (float) UnitConverter2.CentimetresToPoints(value.Y);
                    break;
                }

            case GraphicsUnit.Pixel:
                {
                    value.X = (float) UnitConverter2.PixelsToPointsAtDpi(value.X, graphics.DpiX);
                    value.Y = (float) UnitConverter2.PixelsToPointsAtDpi(value.Y, graphics.DpiY);
                    break;
                }

            case GraphicsUnit.Display:
                // On displays of 300 dpi or more, Display units are converted at a fixed 100 per
                // inch rather than the device dpi.
                if (graphics.DpiX >= 300f && graphics.DpiY >= 300f)
                {
                    value.X = (float) UnitConverter2.PixelsToPointsAtDpi(value.X, 100d);
                    value.Y = (float) UnitConverter2.PixelsToPointsAtDpi(value.Y, 100d);
                    break;
                }

                value.X = (float) UnitConverter2.PixelsToPointsAtDpi(value.X, graphics.DpiX);
                value.Y = (float) UnitConverter2.PixelsToPointsAtDpi(value.Y, graphics.DpiY);
                break;

            case GraphicsUnit.Document:
                value.X = (float) UnitConverter2.PixelsToPointsAtDpi(value.X, 300d);
                value.Y = (float) UnitConverter2.PixelsToPointsAtDpi(value.Y, 300d);
                break;

            case GraphicsUnit.World:
            case GraphicsUnit.Point:
                break;

            default:
                throw new System.InvalidOperationException(StringTable.GetString2(-231461182));
        }

        return new PointF(value.X * graphics.PageScale, value.Y * graphics.PageScale);
    }

    /// <summary>
    /// Divides by the size of one page unit in points, undoing ToPoints for each axis.
    /// </summary>
    private static PointF FromPoints(PointF value, Graphics graphics)
    {
        PointF unit = ToPoints(new PointF(1f, 1f), graphics);
        return new PointF(value.X / unit.X, value.Y / unit.Y);
    }

    public override void Visit(TextShape shape)
    {
        // Text with an effectively zero font size is skipped before any state is pushed.
        if (shape.GetTextStyle().GetFontSize() < 0.001f)
        {
            return;
        }

        this.PushState(shape);
        if (Regex.IsMatch(shape.GetText(), reversePattern, RegexOptions.IgnoreCase))
        {
            string text = shape.GetText();
            char[] characters = text.ToCharArray();
            text = string.Empty;
            System.Array.Reverse(characters);
            foreach (char character in characters)
            {
                text += character;
            }

            // The reversed text is written back onto the shape, so the shape keeps it after
            // rendering.
            shape.SetText(text);
        }

        // This origin comes from the left edge and baseline, and the outline below uses it only
        // when no fore color was drawn.
        PointF origin = new PointF(shape.GetLeft() * 72f, shape.GetBaseline() * 72f);
        if (shape.GetForeColor() != ArgbColor.Empty)
        {
            Brush brush;
            using (brush = BrushConverter.ToBrush(new SolidFillShape(shape.GetForeColor())))
            {
                using (Font font = FontResolver3.CreateFont(shape.GetTextStyle(), this.fontRegistry))
                {
                    FontFamily family = font.FontFamily;
                    float emHeight = family.GetEmHeight(font.Style);
                    float cellAscent = family.GetCellAscent(font.Style);
                    PointF location = shape.GetLocation();
                    // DrawString places the top of the text cell at the origin, so the ascent in
                    // points is subtracted to put the baseline at the location's Y. For example, a
                    // 12 pt font with cellAscent 1536 and emHeight 2048 moves the origin up by 9
                    // points.
                    origin = new PointF((location.X * 72f) + 0.5f, (shape.GetLocation().Y * 72f) - (font.SizeInPoints * cellAscent / emHeight));
                    graphics.DrawString(shape.GetText(), font, brush, origin, stringFormat);
                }
            }
        }

        // A back color outlines the glyph shapes with a pen instead of filling them.
        if (shape.GetBackColor() != ArgbColor.Empty)
        {
            GraphicsPath outline = new GraphicsPath();
            {
                using (Font font = FontResolver3.CreateFont(shape.GetTextStyle(), this.fontRegistry))
                {
                    // The em size is the style's font size, which is in points because the page
                    // unit is points here.
                    outline.AddString(shape.GetText(), font.FontFamily, (int)font.Style, shape.GetTextStyle().GetFontSize(), origin, stringFormat);
                }
            }

            LineStyle2 lineStyle = new LineStyle2(shape.GetBackColor());
            {
                using (Pen pen = PenConverter.CreatePen(lineStyle))
                {
                    graphics.DrawPath(pen, outline);
                }
            }

            outline.Dispose();
        }

        this.PopState(shape);
    }

    /// <summary>
    /// Drawing2 pushes state on Visit and pops it on Leave, so its transform and clip cover all of
    /// its children.
    /// </summary>
    public override void Visit(Drawing2 drawing)
    {
        this.PushState(drawing);
    }

    public override void Leave(Drawing2 drawing)
    {
        this.PopState(drawing);
    }

    /// <summary>
    /// State is pushed before the path starts, so the fill and stroke in Leave use this geometry's
    /// transform and clip.
    /// </summary>
    public override void Visit(ShapeGeometry geometry)
    {
        this.PushState(geometry);
        this.pathBuilder.Visit(geometry);
    }

    /// <summary>
    /// Finishes the path, fills it if the geometry has a fill target, strokes it if it has a line
    /// style, and then pops state.
    /// </summary>
    public override void Leave(ShapeGeometry geometry)
    {
        this.pathBuilder.Leave(geometry);
        if (geometry.GetGeometryTarget() != null)
        {
            using (Brush brush = BrushConverter.ToBrush(geometry.GetGeometryTarget()))
            {
                if (brush != null)
                {
                    graphics.FillPath(brush, this.pathBuilder.GetPath());
                    brush.Dispose();
                }
            }
        }

        if (geometry.GetOwner3() != null)
        {
            using (Pen pen = PenConverter.CreatePen(geometry.GetOwner3()))
            {
                // Without antialiasing, preset dash patterns are divided by 100.
                if (this.graphics.SmoothingMode != SmoothingMode.AntiAlias)
                {
                    if (pen.DashStyle != DashStyle.Solid && pen.DashPattern.Length > 0 && pen.DashStyle != DashStyle.Custom)
                    {
                        float[] scaledPattern = new float[pen.DashPattern.Length];
                        for (int index = 0; index < pen.DashPattern.Length; index++)
                        {
                            scaledPattern[index] = pen.DashPattern[index] / 100f;
                        }

                        pen.DashPattern = scaledPattern;
                    }
                }

                // GDI+ dash lengths are multiples of the pen width, so dividing by the width turns
                // absolute lengths into relative ones. For example, width 2 with {6,2} becomes
                // {3,1}.
                if (pen.DashStyle == DashStyle.Custom && pen.DashPattern.Length > 0)
                {
                    float[] relativePattern = new float[pen.DashPattern.Length];
                    for (int index = 0; index < pen.DashPattern.Length; index++)
                    {
                        relativePattern[index] = pen.DashPattern[index] / pen.Width;
                    }

                    pen.DashPattern = relativePattern;
                    pen.DashCap = DashCap.Flat;
                }

                // A fully transparent solid pen is not drawn at all.
                if (pen.PenType != PenType.SolidColor || pen.Color.A != 0)
                {
                    try
                    {
                        PointF[] points = this.pathBuilder.GetPath().PathPoints;
                        // A five-point path whose second and last points coincide and whose middle
                        // points lie within 3 units horizontally has its miter limit set to 1, so
                        // its sharp corners do not extend into long miters.
                        if (points.Length == 5 && points[1] == points[4] && System.Math.Abs(points[2].X - points[1].X) < 3f && System.Math.Abs(points[2].X - points[3].X) < 3f)
                        {
                            pen.MiterLimit = 1f;
                        }

                        // Any exception from stroking is swallowed, so PopState below still runs.
                        graphics.DrawPath(pen, this.pathBuilder.GetPath());
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
        }

        this.PopState(geometry);
    }

    /// <summary>
    /// Figure and segment callbacks are passed straight to the path builder that
    /// Leave(ShapeGeometry) draws from.
    /// </summary>
    public override void OnBeginFigure(GeometryPath path)
    {
        this.pathBuilder.OnBeginFigure(path);
    }

    public override void OnEndFigure(GeometryPath path)
    {
        this.pathBuilder.OnEndFigure(path);
    }

    public override void Visit(PointPath path)
    {
        this.pathBuilder.Visit(path);
    }

    public override void Visit(BezierSegment2 segment)
    {
        this.pathBuilder.Visit(segment);
        // Antialiasing stays on for the rest of the render once a Bezier is seen, which also turns
        // off the divide-by-100 dash step for later geometry.
        this.graphics.SmoothingMode = SmoothingMode.AntiAlias;
    }

    /// <summary>
    /// If drawing fails for any reason, it is retried once with a detached clone of the image.
    /// </summary>
    public override void Visit(EmbeddedImage image)
    {
        try
        {
            this.DrawImageOrMetafile(image);
        }
        catch
        {
            this.DrawImageOrMetafile(EmbeddedImage.CloneDetached(image));
        }
    }

    /// <summary>
    /// Decodes the image bytes and maps them onto image.GetBounds(). The three destination points
    /// give the upper-left, upper-right and lower-left corners that GDI+ expects.
    /// </summary>
    private void DrawBitmap(EmbeddedImage image)
    {
        using (Image picture = Image.FromStream(new System.IO.MemoryStream(image.GetImageData())))
        {
            ImageCrop crop = image.GetParent();
            ImageAttributes attributes = null;
            if (image.GetContext() != null)
            {
                attributes = new ImageAttributes();
                // A color key makes every pixel whose color falls between the low and high colors
                // transparent.
                attributes.SetColorKey(image.GetContext().GetLowColor().ToColor(), image.GetContext().GetHighColor().ToColor());
            }

            GraphicsUnit unit = GraphicsUnit.Pixel;
            RectangleF source = picture.GetBounds(ref unit);
            RectangleF bounds = image.GetBounds();
            PointF[] destination =
            {
                bounds.Location,
                new PointF(bounds.X + bounds.Width, bounds.Y),
                new PointF(bounds.X, bounds.Y + bounds.Height)
            };
            // Cropping is only applied when the crop is present and not zero, so the full bitmap
            // bounds are the default source.
            if (!ImageCrop.IsNullOrZero(crop))
            {
                source = crop.Crop(source);
            }

            graphics.DrawImage(picture, destination, source, unit, attributes);
            if (attributes != null)
            {
                attributes.Dispose();
            }
        }
    }

    /// <summary>
    /// A WMF is loaded as a drawing and visited by this renderer with the current suppressed flag.
    /// If loading or drawing it fails, and for any other format, the image is drawn as a bitmap.
    /// </summary>
    private void DrawImageOrMetafile(EmbeddedImage image)
    {
        if (image.GetImageType() == ImageFormat2.Wmf)
        {
            try
            {
                Drawing2 drawing = DrawingLoader.LoadDrawing(image, this.GetSuppressed());
                drawing.Apply(this);
            }
            catch (System.Exception)
            {
                this.DrawBitmap(image);
            }
        }
        else
        {
            this.DrawBitmap(image);
        }
    }

    /// <summary>
    /// The transform is pushed before the clip is set, so a node's clip path is in that node's own
    /// coordinate space.
    /// </summary>
    private void PushState(IDocumentSource source)
    {
        if (ShapeTests.HasLocalGeometry(source))
        {
            this.transformStack.Push(this.graphics.Transform.Clone());
            using (Matrix transform = MatrixFormatter.ToMatrix(source.GetDocument()))
            {
                this.graphics.MultiplyTransform(transform, MatrixOrder.Prepend);
            }
        }

        if (ShapeTests.HasRemoteGeometry(source))
        {
            this.clipStack.Push(this.graphics.Clip);
            source.GetFormat().Apply(this.pathBuilder);
            this.graphics.SetClip(this.pathBuilder.GetPath(), CombineMode.Intersect);
        }
    }

    /// <summary>
    /// Undoes PushState in reverse order. The two ShapeTests checks must give the same answers as
    /// they did at push time, or the stacks fall out of step.
    /// </summary>
    private void PopState(IDocumentSource source)
    {
        if (ShapeTests.HasRemoteGeometry(source))
        {
            using (Region clip = (Region) this.clipStack.Pop())
            {
                this.graphics.Clip = clip;
            }
        }

        if (ShapeTests.HasLocalGeometry(source))
        {
            this.graphics.Transform = (Matrix) this.transformStack.Pop();
        }
    }

    /// <summary>
    /// Passed to DrawingLoader when embedded WMF drawings are loaded.
    /// </summary>
    internal bool GetSuppressed()
    {
        return this.suppressed;
    }

    internal void SetSuppressed(bool value)
    {
        this.suppressed = value;
    }
}
