/*
 * Renders path, text and image drawing commands onto an in-memory GDI+ bitmap (bpcv, drawn through
 * bpcw) and writes the finished canvas as PNG. Path commands accumulate in pathBuilder, and the
 * fill, stroke and clip calls then take one of two routes. Either they draw the path straight onto
 * bpcw, or, when NeedsCompositing is true, they rasterize it into a separate bitmap sized to its
 * transformed bounds. That bitmap is then blended into bpcv pixel by pixel by CompositeImage, with
 * an optional shadow from CreateShadow. Pen, fill, transform and shadow settings are read from
 * PeekState() at every call, so they take effect at the moment a path is rendered.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;

internal sealed partial class VectorRenderer : ContentRenderer<RenderSurface, DocumentInfo>
{
    private readonly IFontFactory2 fontFactory = null;

    /// <summary>
    /// Graphics states saved from bpcw. BeginPath pushes and ClosePath pops, so those two calls
    /// must be paired; ClipAndClear pushes and pops within one call and leaves the nesting intact.
    /// </summary>
    private Stack<GraphicsState> stateStack = new Stack<GraphicsState>();

    private StringFormat stringFormat;

    /// <summary>
    /// Created in ResetState and disposed and cleared in SaveState. SaveState therefore needs a
    /// preceding ResetState, or it dereferences null.
    /// </summary>
    private DisposableResource fontContext = null;

    private IObjectFactory2 objectFactory;

    private PathBuilder3 pathBuilder = new PathBuilder3();

    internal Graphics GetGraphics()
    {
        return bpcw;
    }

    public IObjectFactory2 GetStyle()
    {
        return objectFactory;
    }

    private void SetObjectFactory(IObjectFactory2 value)
    {
        objectFactory = value;
    }

    public VectorRenderer(IObjectFactory2 factory, IFontFactory2 fontFactory, System.IO.Stream output, DocumentInfo info)
        : base(info, output)
    {
        SetObjectFactory(factory);
        this.fontFactory = fontFactory;
        InitStringFormat();
    }

    private void InitStringFormat()
    {
        // MeasureTrailingSpaces is added on top of the typographic format so that trailing blanks
        // count in measured text widths.
        stringFormat = new StringFormat(StringFormat.GenericTypographic);
        stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
    }

    protected override void ResetState()
    {
        base.ResetState();
        // The state is prepared before the font context is fetched, after base.ResetState has set
        // up the stack that PeekState reads.
        PeekState().byjh(this);
        fontContext = fontFactory.GetFontContext();
    }

    public override void SaveState()
    {
        fontContext.Dispose();
        fontContext = null;
        base.SaveState();
    }

    internal bool IsPointInFill(double x, double y, FillMode fillMode)
    {
        // The builder's path is cloned so that setting FillMode for the hit test leaves the path
        // being built unchanged.
        GraphicsPath path = (GraphicsPath)pathBuilder.GetPath().Clone();
        return IsPointInPath(path, x, y, fillMode);
    }

    internal bool IsPointInPath(GraphicsPath path, double x, double y, FillMode fillMode)
    {
        path.FillMode = fillMode;
        return path.IsVisible(new PointF((float)x, (float)y));
    }

    internal bool IsPointInOutline(double x, double y)
    {
        GraphicsPath path = (GraphicsPath)pathBuilder.GetPath().Clone();
        return IsPointInStroke(path, x, y);
    }

    internal bool IsPointInStroke(GraphicsPath path, double x, double y)
    {
        // The hit test uses a pen built from the current stroke settings, so width, joins and
        // dashes decide which points count as on the outline.
        using var pen = CreatePen();
        return path.IsOutlineVisible(new PointF((float)x, (float)y), pen);
    }

    public void ClosePath2()
    {
        // Discards every figure collected so far; nothing is drawn.
        pathBuilder.Reset();
    }

    internal PointF GetCurrentPoint()
    {
        return pathBuilder.GetCurrentPoint();
    }

    public void ClipAndClear(double x, double y, double width, double height)
    {
        // The clip is applied only between Save and Restore, so the rectangle clears to
        // transparent without changing the caller's clip.
        stateStack.Push(bpcw.Save());
        bpcw.SetClip(new RectangleF((float)x, (float)y, (float)width, (float)height));
        bpcw.Clear(Color.Transparent);
        bpcw.Restore(stateStack.Pop());
    }

    public RasterImage CropImage(double x, double y, double width, double height)
    {
        // The double coordinates are truncated toward zero, so (2.9, 3.7, 10.5, 4.2) crops the
        // rectangle (2, 3, 10, 4).
        return new RasterImage(bpcv, new Rectangle((int)x, (int)y, (int)width, (int)height));
    }

    public override void BeginPath()
    {
        // Saves the Graphics state so that clips set while the path is active are undone by the
        // matching ClosePath.
        stateStack.Push(bpcw.Save());
        base.BeginPath();
    }

    public override void ClosePath()
    {
        bpcw.Restore(stateStack.Pop());
        base.ClosePath();
    }

    public override bool __n5935b016104238fad3eddff9(Element2 element, RectangleF bounds)
    {
        // Reports true for every element and bounds.
        return true;
    }

    /// <summary>
    /// Has an empty body, so the Graphics clip is left as is.
    /// </summary>
    public override void Clip(Element2 element)
    {
    }

    public override void __n19dc64de43adea898a25042e()
    {
        pathBuilder.CloseSubpath();
    }

    internal void AddArcSegment(float x1, float y1, float x2, float y2, float radius)
    {
        pathBuilder.AddRoundedCorner(x1, y1, x2, y2, radius);
    }

    public void AddSweep(double x, double y, double radius, double startAngle, double endAngle, bool anticlockwise)
    {
        pathBuilder.AddArc((float)x, (float)y, (float)radius, (float)startAngle, (float)endAngle, anticlockwise);
    }

    public void AddCurve(float x, float y, float radiusX, float radiusY, float rotation, float startAngle, float endAngle, bool anticlockwise)
    {
        pathBuilder.AddRotatedArc(x, y, radiusX, radiusY, rotation, startAngle, endAngle, anticlockwise);
    }

    private ImageData CreateShadow(ImageData source, Point location)
    {
        // Returns null, meaning no shadow, when the shadow colour is fully transparent, when byih,
        // byij and byil are all zero, or when the byih or byij shift is larger than the canvas.
        Color shadowColor = PeekState().byin();
        if (shadowColor.A == 0)
        {
            return null;
        }

        if (PeekState().byih() == 0 && PeekState().byij() == 0 && PeekState().byil() == 0)
        {
            return null;
        }

        // The shadow buffer covers the whole canvas at 4 bytes per pixel, so CompositeImage can
        // index it by canvas x and y.
        ImageData shadow = new RasterImage((ulong)bpcv.Width, (ulong)bpcv.Height, new byte[bpcv.Width * 4 * bpcv.Height]);
        if (PeekState().byih() > shadow.Width || PeekState().byij() > shadow.Height)
        {
            return null;
        }

        int targetX;
        int targetY, y = 0;
        int x;
        int sourceStride = (int)source.Width * 4;
        int targetStride = (int)shadow.Width * 4;
        // 1) Do the offsetting
        for (x = 0, targetX = (int)PeekState().byih() + location.X; x < (int)source.Width; x++, targetX++)
        {
            for (y = 0, targetY = (int)PeekState().byij() + location.Y; y < (int)source.Height; y++, targetY++)
            {
                // Only the alpha byte is copied, to the source pixel's position moved by the
                // location and by the byih/byij shift. Pixels that fall outside the canvas are
                // dropped.
                if (targetX >= 0 && targetY >= 0 && targetX < bpcv.Width && targetY < bpcv.Height)
                {
                    int sourceIndex = y * sourceStride + x * 4;
                    int targetIndex = targetY * targetStride + targetX * 4;

                    shadow.Data[targetIndex + 3] = source.Data[sourceIndex + 3];
                }
            }
        }

        if (PeekState().byil() > 0)
        {
            // 2) Do the blurring
            BlurFilter blur = new BlurFilter(shadow);
            // The blur receives byil divided by 4 with integer truncation; for example, 10 gives
            // 2, and 3 gives 0.
            shadow = blur.ezcc((int)PeekState().byil() / 4);
        }

        for (int index = 0; index < shadow.Data.Length; index += 4)
        {
            // 3) Do the coloring
            shadow.Data[index + 2] = PeekState().byin().R;
            shadow.Data[index + 1] = PeekState().byin().G;
            shadow.Data[index] = PeekState().byin().B;
            shadow.Data[index + 3] = (byte)((shadow.Data[index + 3] * PeekState().byin().A) / 255);
        }

        return shadow;
    }

    public override void MoveTo(PointF point)
    {
        pathBuilder.StartSubpath(point);
    }

    public override void LineTo(PointF point)
    {
        pathBuilder.AddLineTo(point);
    }

    public override void AddRectangle(RectangleF rectangle)
    {
        pathBuilder.AddRectangle(rectangle);
    }

    public override void CurveTo(PointF control1, PointF control2, PointF end)
    {
        pathBuilder.AddCurveTo(control1, control2, end);
    }

    internal Brush ToNativeBrush(BrushPaint paint)
    {
        return ((IBrushProvider)paint).NativeBrush;
    }

    private Pen CreatePen()
    {
        // The pen is built from the stroke brush. Both caps come from the same state value.
        using var brush = ToNativeBrush(PeekState().__nd62b5c7cfd1f767b71f4d3b9());
        var pen = new Pen(brush);

        pen.Width = PeekState().__nfb36b6df14f0b7d375490528();
        pen.StartCap = PeekState().__nacbac3b8e5cdc2a11f47a6e6();
        pen.EndCap = PeekState().__nacbac3b8e5cdc2a11f47a6e6();
        pen.LineJoin = PeekState().__n1c6f63b79652ec235b52bd98();
        pen.MiterLimit = PeekState().__na0fbfa1e782e54c5d20b60fb();
        // GDI+ measures dash offsets and dash patterns in multiples of pen width, so the state's
        // absolute lengths are divided by the width. For example, a pattern {6, 3} at width 3
        // becomes {2, 1}.
        pen.DashOffset = PeekState().__n5b575ad000eeb4604a31dcb8() / pen.Width;
        pen.DashStyle = PeekState().__n21cd24c539629bddaec2a332();
        if (PeekState().__n95f6a59c6907431581d44fe7() != null)
        {
            int count = PeekState().__n95f6a59c6907431581d44fe7().Length;
            float[] pattern = new float[count];
            for (int i = 0; i < count; i++)
            {
                pattern[i] = PeekState().__n95f6a59c6907431581d44fe7()[i] / PeekState().__nfb36b6df14f0b7d375490528();
            }

            pen.DashPattern = pattern;
        }

        return pen;
    }

    public override void CloseFigure()
    {
        // Strokes the built path without filling it.
        RenderPath(pathBuilder.GetPath(), true, false);
    }

    public void StrokePath(GraphicsPath path)
    {
        RenderPath(path, true, false);
    }

    public override void SetFillMode(FillMode fillMode)
    {
        pathBuilder.GetPath().FillMode = fillMode;
        // Sets the fill rule on the built path and fills it without stroking.
        RenderPath(pathBuilder.GetPath(), false, true);
    }

    public void FillPath(GraphicsPath path, FillMode fillMode)
    {
        path.FillMode = fillMode;
        RenderPath(path, false, true);
    }

    public override void FillWithMode(FillMode fillMode)
    {
        pathBuilder.GetPath().FillMode = fillMode;
        // Intersects the current clip with the built path's area under the given fill rule;
        // nothing is drawn.
        using var region = new Region(pathBuilder.GetPath());
        bpcw.SetClip(region, CombineMode.Intersect);
    }

    internal void ClipToFillPath(GraphicsPath path, FillMode fillMode)
    {
        path.FillMode = fillMode;
        using var region = new Region(path);
        bpcw.SetClip(region, CombineMode.Intersect);
    }

    public override void ClipWithMode(FillMode fillMode)
    {
        pathBuilder.GetPath().FillMode = fillMode;
        // Sets the fill rule, then fills and strokes the built path in one pass.
        RenderPath(pathBuilder.GetPath(), true, true);
    }

    public override void DrawText(string text, PointF location)
    {
        bpds(text, location, false);
    }

    public override void DrawTextOutline(string text, PointF location)
    {
        bpds(text, location, true);
    }

    private bool IsUniformColor(Bitmap bitmap, out Color color)
    {
        // Takes pixel (0,0) as the reference and returns false at the first pixel that differs,
        // scanning column by column.
        color = bitmap.GetPixel(0, 0);

        for (int x = 0; x < bitmap.Width; x++)
        {
            for (int y = 0; y < bitmap.Height; y++)
            {
                if (!color.Equals(bitmap.GetPixel(x, y)))
                {
                    return false;
                }
            }
        }

        return true;
    }

    public override void DrawImageData(byte[] data, ImageFormat2 format, RectangleF bounds)
    {
        using (MemoryStream ms = new MemoryStream(data))
        {
            using (Image img = Image.FromStream(ms))
            {
                GraphicsUnit unit = GraphicsUnit.Pixel;
                RectangleF src = img.GetBounds(ref unit);

                // When compositing is needed, the image is first drawn into a bitmap the size of
                // the destination, then blended in at the truncated bounds position.
                if (NeedsCompositing())
                {
                    // 1. Create a Bitmap from the image
                    using Bitmap converted = new Bitmap((int)bounds.Width, (int)bounds.Height);
                    using Graphics gr = Graphics.FromImage(converted);
                    gr.PageUnit = GraphicsUnit.Pixel;
                    gr.PageScale = 1F;
                    // When byix() is true the canvas's interpolation mode is kept; otherwise
                    // nearest-neighbour sampling is used.
                    gr.InterpolationMode = PeekState().byix() ? bpcw.InterpolationMode : InterpolationMode.NearestNeighbor;

                    // The three points map the source's top-left, top-right and bottom-left
                    // corners, which places the image in the whole target area.
                    PointF[] destinationPoints = { new PointF(0, 0), new PointF(bounds.Width, 0), new PointF(0, bounds.Height) };

                    // When a single-colour bitmap is scaled more than 10 times in either
                    // direction, a rectangle is filled with its colour instead of drawing the
                    // image. For example, a 2×2 image drawn at 40×40 has a ratio of 20.
                    if (((bounds.Width / img.Width > 10) || (bounds.Height / img.Height > 10)) && img is Bitmap sourceBitmap && IsUniformColor(sourceBitmap, out Color color))
                    {
                        using var brush = new SolidBrush(color);
                        gr.FillRectangle(brush, new RectangleF(0, 0, bounds.Width, bounds.Height));
                    }
                    else
                    {
                        gr.DrawImage(img, destinationPoints, src, unit, null);
                    }

                    CompositeBitmap(converted, new Point((int)bounds.X, (int)bounds.Y));
                }
                else
                {
                    PointF[] destinationPoints = { bounds.Location, new PointF(bounds.X + bounds.Width, bounds.Y), new PointF(bounds.X, bounds.Y + bounds.Height) };

                    if (((bounds.Width / img.Width > 10) || (bounds.Height / img.Height > 10)) && img is Bitmap sourceBitmap && IsUniformColor(sourceBitmap, out Color color))
                    {
                        using var brush = new SolidBrush(color);
                        bpcw.FillRectangle(brush, bounds);

                        return;
                    }

                    var previousMode = bpcw.InterpolationMode;
                    // The interpolation mode is changed only for this draw and restored
                    // afterwards, so later drawing on bpcw keeps its mode.
                    bpcw.InterpolationMode = PeekState().byix() ? previousMode : InterpolationMode.NearestNeighbor;
                    bpcw.DrawImage(img, destinationPoints, src, unit, null);
                    bpcw.InterpolationMode = previousMode;
                }
            }
        }
    }

    internal Stream GetOutputStream2()
    {
        return GetOutputStream();
    }

    protected override string GetResourceName()
    {
        return StringTable.bjbg(391277849);
    }

    public override void __n7a5eee88914fa72a6cecdeb2(SizeF size)
    {
        base.__n7a5eee88914fa72a6cecdeb2(size);
        // The canvas size is rounded up so that fractional sizes are fully covered; for example,
        // 100.2 × 50 becomes 101 × 50.
        CreateSurface(new Rectangle(0, 0, (int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height)), out bpcv, out bpcw);
    }

    public override void __n9aca8d167ff1960da11add9e()
    {
        base.__n9aca8d167ff1960da11add9e();
        // Writes the canvas as PNG, then disposes and clears both objects so that DisposeResources
        // does not dispose them again.
        bpcv.Save(GetOutputStream2(), ImageFormat.Png);
        bpcw.Dispose();
        bpcw = null;
        bpcv.Dispose();
        bpcv = null;
    }

    protected override void DisposeResources(bool disposing)
    {
        if (bpcw != null)
        {
            bpcw.Dispose();
        }

        if (bpcv != null)
        {
            bpcv.Dispose();
        }

        base.DisposeResources(disposing);
    }

    private RectangleF InflateForStroke(RectangleF rectangle)
    {
        // The rectangle is unchanged when there is no stroke brush or the stroke width is zero.
        if (PeekState().__nd62b5c7cfd1f767b71f4d3b9() == null || PeekState().__nfb36b6df14f0b7d375490528().Equals(0))
        {
            return rectangle;
        }

        RectangleF result = rectangle;

        // Starts at half the stroke width. A miter join scales this by the miter limit, except
        // that a limit below √2 with square caps uses √2. For example, width 4 with limit 10 gives
        // 20 on each side, and width 4 with limit 1 and square caps gives about 2.83.
        float amount = PeekState().__nfb36b6df14f0b7d375490528() / 2f;
        if (PeekState().__n1c6f63b79652ec235b52bd98() == LineJoin.Miter)
        {
            float miterLimit = PeekState().__na0fbfa1e782e54c5d20b60fb();
            if (miterLimit < Math.Sqrt(2) && PeekState().__nacbac3b8e5cdc2a11f47a6e6() == LineCap.Square)
            {
                amount *= (float)Math.Sqrt(2);
            }
            else
            {
                amount *= miterLimit;
            }
        }

        result.Inflate(amount, amount);

        return result;
    }

    private RectangleF TransformBounds(RectangleF rectangle)
    {
        if (PeekState().__n1a9d3290ecf73dcf56f6e2d0() == null)
        {
            return rectangle;
        }

        PointF[] array = new PointF[4]
        {
            new PointF(rectangle.Left, rectangle.Top),
            new PointF(rectangle.Right, rectangle.Top),
            new PointF(rectangle.Right, rectangle.Bottom),
            new PointF(rectangle.Left, rectangle.Bottom)
        };

        // The four corners are transformed and their axis-aligned bounding box is returned, which
        // encloses the rectangle after rotation or skew. A 90° rotation of (0,0,10,2) gives
        // (-2,0,2,10).
        PeekState().__n1a9d3290ecf73dcf56f6e2d0().TransformPoints(array);

        float x = Math.Min(Math.Min(array[0].X, array[1].X), Math.Min(array[2].X, array[3].X));
        float y = Math.Min(Math.Min(array[0].Y, array[1].Y), Math.Min(array[2].Y, array[3].Y));
        float width = Math.Max(Math.Max(array[0].X, array[1].X), Math.Max(array[2].X, array[3].X)) - x;
        float height = Math.Max(Math.Max(array[0].Y, array[1].Y), Math.Max(array[2].Y, array[3].Y)) - y;

        return new RectangleF(x, y, width, height);
    }

    private bool NeedsCompositing()
    {
        // Direct drawing is possible only when byiv() is exactly 1, the shade mode is
        // ShadeMode.hfci, and no shadow would be produced. The shadow test mirrors the early
        // returns in CreateShadow.
        if (PeekState().byiv() == 1f && PeekState().byiz() == ShadeMode.hfci)
        {
            return PeekState().byin().A != 0 && (PeekState().byih() != 0 || PeekState().byij() != 0 || PeekState().byil() != 0);
        }

        return true;
    }

    private void RenderPath(GraphicsPath path, bool stroke, bool fill)
    {
        if (NeedsCompositing())
        {
            // The bounds are grown for the stroke, then transformed, then snapped outward and
            // widened by one pixel for antialiasing. For example, X 10.4 and width 5.2 become X 10
            // and width 6, then X 9 and width 8.
            RectangleF pathBounds = TransformBounds(InflateForStroke(path.GetBounds()));
            Rectangle bounds = new Rectangle((int)Math.Floor(pathBounds.X), (int)Math.Floor(pathBounds.Y), (int)Math.Ceiling(pathBounds.Width), (int)Math.Ceiling(pathBounds.Height));
            bounds.Inflate(1, 1);

            using Bitmap bitmap = RenderPathToBitmap(path, stroke, fill, bounds);
            CompositeBitmap(bitmap, bounds.Location);
            return;
        }
        if (fill)
        {
            using var brush = ToNativeBrush(PeekState().__na03c44ad120260b6c51244a1());
            bpcw.FillPath(brush, path);

            // Texture brushes from ToNativeBrush have their image disposed after use.
            if (brush is TextureBrush textureBrush)
            {
                textureBrush.Image.Dispose();
            }
        }

        if (stroke)
        {
            using var pen = CreatePen();
            bpcw.DrawPath(pen, path);

            if (pen.Brush != null)
            {
                using var penBrush = pen.Brush;
                if (penBrush is TextureBrush textureBrush2)
                {
                    textureBrush2.Image.Dispose();
                }
            }
        }
    }

    internal void CompositeImage(ImageData source, Point location, Compositor compositor, float alpha, bool withShadow)
    {
        // The shadow is built before the clip is read. It is null when withShadow is false or when
        // CreateShadow finds nothing to draw.
        ImageData shadow = withShadow ? CreateShadow(source, location) : null;

        using Region innerClip = bpcw.Clip;
        // The clip is moved into device space by the current transform so that it can be compared
        // with raw canvas pixels.
        innerClip.Transform(bpcw.Transform);

        bool isInfinite = innerClip.IsInfinite(bpcw);
        // An infinite clip is replaced by the whole canvas. In either case the area is cut to the
        // canvas so that LockBits stays in range.
        Rectangle clipBounds = isInfinite ? new Rectangle(0, 0, bpcv.Width, bpcv.Height) : Rectangle.Round(innerClip.GetBounds(bpcw));
        clipBounds.Intersect(new Rectangle(0, 0, bpcv.Width, bpcv.Height));

        int shapeWidth = (int)source.Width;
        int shapeHeight = (int)source.Height;
        Rectangle shapeBounds = new Rectangle(location.X, location.Y, shapeWidth, shapeHeight);
        if (clipBounds.IsEmpty || !innerClip.GetBounds(bpcw).IntersectsWith(shapeBounds))
        {
            return;
        }

        // Only the clip rectangle is locked, so pixel indexes are relative to its top-left corner
        // (row, column) rather than the canvas.
        BitmapData bitmapData = bpcv.LockBits(clipBounds, ImageLockMode.ReadWrite, bpcv.PixelFormat);

        byte[] pixels = new byte[bitmapData.Stride * clipBounds.Height];
        Marshal.Copy(bitmapData.Scan0, pixels, 0, pixels.Length);

        new PixelCursor();

        for (int x = clipBounds.Left, column = 0; x < clipBounds.Right; x++, column++)
        {
            for (int y = clipBounds.Top, row = 0; y < clipBounds.Bottom; y++, row++)
            {
                if (isInfinite || innerClip.IsVisible(x, y))
                {
                    float sourceA, sourceR, sourceG, sourceB;

                    // Canvas pixels outside the source image are treated as fully transparent
                    // source, so the compositor still runs for them. This matters for modes that
                    // change the destination where there is no source.
                    if (x >= shapeBounds.Left && x < shapeBounds.Right && y >= shapeBounds.Top && y < shapeBounds.Bottom)
                    {
                        int sourceIndex = (y - shapeBounds.Top) * (int)source.Width * 4 + (x - shapeBounds.Left) * 4;
                        // The source alpha is multiplied by the alpha argument; for example, byte
                        // 255 with alpha 0.5 gives 0.5.
                        sourceA = (float)source.Data[sourceIndex + 3] / 255f * alpha;
                        sourceB = (float)source.Data[sourceIndex + 2] / 255f;
                        sourceG = (float)source.Data[sourceIndex + 1] / 255f;
                        sourceR = (float)source.Data[sourceIndex + 0] / 255f;
                    }
                    else
                    {
                        sourceA = 0;
                        sourceR = 0;
                        sourceG = 0;
                        sourceB = 0;
                    }

                    int targetIndex = row * bitmapData.Stride + column * 4;
                    float destA = (float)pixels[targetIndex + 3] / 255f;
                    float destR = (float)pixels[targetIndex + 2] / 255f;
                    float destG = (float)pixels[targetIndex + 1] / 255f;
                    float destB = (float)pixels[targetIndex] / 255f;

                    float resultR;
                    float resultG;
                    float resultB;
                    float resultA;

                    if (shadow != null)
                    {
                        int shadowIndex = y * (int)shadow.Width * 4 + x * 4;
                        // The shadow is blended into the destination first, and its result becomes
                        // the destination for the source blend, so the shadow lies beneath the
                        // shape.
                        compositor.__n2da2ce479d37977785d8125a((float)shadow.Data[shadowIndex + 2] / 255f, (float)shadow.Data[shadowIndex + 1] / 255f, (float)shadow.Data[shadowIndex + 0] / 255f, ((float)shadow.Data[shadowIndex + 3] / 255f) * alpha, destR, destG, destB, destA, out resultR, out resultG, out resultB, out resultA);
                        destA = resultA;
                        destR = resultR;
                        destG = resultG;
                        destB = resultB;
                    }

                    compositor.__n2da2ce479d37977785d8125a(sourceR, sourceG, sourceB, sourceA, destR, destG, destB, destA, out resultR, out resultG, out resultB, out resultA);
                    // The colour channels are divided by the resulting alpha. Each channel is then
                    // clamped to 0 through 1 and scaled to a byte, in B, G, R, A memory order.
                    resultR = resultR / resultA;
                    resultB = resultB / resultA;
                    resultG = resultG / resultA;
                    pixels[targetIndex + 3] = (byte)((resultA < 0) ? (0) : ((resultA > 1) ? (255) : (resultA * 255)));
                    pixels[targetIndex + 2] = (byte)((resultR < 0) ? (0) : ((resultR > 1) ? (255) : (resultR * 255)));
                    pixels[targetIndex + 1] = (byte)((resultG < 0) ? (0) : ((resultG > 1) ? (255) : (resultG * 255)));
                    pixels[targetIndex] = (byte)((resultB < 0) ? (0) : ((resultB > 1) ? (255) : (resultB * 255)));
                }
            }
        }

        // The edited pixels are copied back before UnlockBits; without this copy the blend would
        // be lost.
        Marshal.Copy(pixels, 0, bitmapData.Scan0, pixels.Length);
        bpcv.UnlockBits(bitmapData);
    }

    private void CompositeBitmap(Bitmap bitmap, Point location)
    {
        // Uses the state's compositor and byiv() as the alpha, and always asks for a shadow.
        CompositeImage(new RasterImage(bitmap, null), location, PeekState().byjd(), PeekState().byiv(), true);
    }

    internal Rectangle GetPathBounds()
    {
        // Uses the same stroke inflation and transform as RenderPath, but without the extra
        // one-pixel margin.
        RectangleF bounds = InflateForStroke(pathBuilder.GetPath().GetBounds());
        bounds = TransformBounds(bounds);
        return new Rectangle((int)Math.Floor(bounds.X), (int)Math.Floor(bounds.Y), (int)Math.Ceiling(bounds.Width), (int)Math.Ceiling(bounds.Height));
    }

    private RectangleF NormalizeRectangle(float x, float y, float width, float height)
    {
        if (width < 0f)
        {
            // A negative width or height moves the origin to the other edge; for example, x 10
            // with width -4 gives x 6 with width 4.
            x += width;
            width = Math.Abs(width);
        }

        if (height < 0f)
        {
            y += height;
            height = Math.Abs(height);
        }

        return new RectangleF(x, y, width, height);
    }

    private void CreateSurface(Rectangle area, out Bitmap bitmap, out Graphics graphics)
    {
        // new Bitmap(width, height) yields 32-bit ARGB, which matches the 4-bytes-per-pixel
        // indexing in CompositeImage and CreateShadow.
        bitmap = new Bitmap(area.Width, area.Height);
        graphics = Graphics.FromImage(bitmap);
        graphics.PageUnit = GraphicsUnit.Pixel;
        graphics.PageScale = 1f;
        graphics.SmoothingMode = SmoothingMode.AntiAlias;
        graphics.CompositingQuality = CompositingQuality.HighQuality;
        graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
    }

    private Bitmap RenderPathToBitmap(GraphicsPath path, bool stroke, bool fill, Rectangle area)
    {
        CreateSurface(area, out Bitmap bitmap, out Graphics graphics);
        // The state transform is cloned, so disposing matrix below leaves the state's matrix
        // intact.
        Matrix matrix = ((PeekState().__n1a9d3290ecf73dcf56f6e2d0() == null)
            ? (new Matrix())
            : PeekState().__n1a9d3290ecf73dcf56f6e2d0().Clone());
        using (Matrix translation = new Matrix(1f, 0f, 0f, 1f, -area.X, -area.Y))
        {
            // The appended translation moves the area's top-left to the bitmap origin; for
            // example, with an area at (9, 20), a transformed point (9, 20) lands at (0, 0).
            matrix.Multiply(translation, MatrixOrder.Append);
        }
        graphics.Transform = matrix;
        matrix.Dispose();
        if (fill)
        {
            using var brush = ToNativeBrush(PeekState().__na03c44ad120260b6c51244a1());
            graphics.FillPath(brush, path);

            if (brush is TextureBrush textureBrush)
            {
                textureBrush.Image.Dispose();
            }
        }

        if (stroke)
        {
            using var pen = CreatePen();
            graphics.DrawPath(pen, path);
            if (pen.Brush != null)
            {
                using var penBrush = pen.Brush;
                if (penBrush is TextureBrush textureBrush2)
                {
                    textureBrush2.Image.Dispose();
                }
            }
        }

        // Only the Graphics is released here. The returned bitmap belongs to the caller, which in
        // RenderPath disposes it after compositing.
        graphics.Dispose();
        return bitmap;
    }
}
