/*
 * Implements a 2D drawing canvas on top of GDI+, drawing into a bitmap it owns and disposes. Path
 * commands accumulate in a PathBuilder10 obtained from pathFactory, and fill, stroke, clip and
 * hit-test read it back as a GraphicsPath. Style lives in a stack of GraphicsElement3 objects that
 * is pushed and popped together with GDI+ save points. When the global alpha, the blend mode or a
 * shadow call for it, shapes and encoded images are first drawn into a scratch bitmap and then
 * blended pixel by pixel through CompositeImage. Text is drawn as glyph outlines, and pixels are
 * read and written as width, height and RGBA byte tuples.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

/// <summary>
/// Canvas holding one bitmap and its Graphics for its whole lifetime; Dispose releases both.
/// </summary>
internal sealed class GdiCanvas : IGraphicsContext2, System.IDisposable
{
    /// <summary>
    /// Source of fresh, empty path builders, used at construction and by ClipRect and StrokeRect
    /// for their temporary paths.
    /// </summary>
    private IValueHolder4 pathFactory;

    /// <summary>
    /// The path that MoveTo, LineTo, CurveTo and the other path methods extend, and that BeginPath,
    /// FillImage, DrawImage and the hit tests consume.
    /// </summary>
    private PathBuilder10 currentPath;

    /// <summary>The drawing bitmap</summary>
    private Bitmap canvasBitmap;

    /// <summary>The surface of the drawing bitmap</summary>
    private Graphics canvasGraphics;

    private StringFormat stringFormat;

    /// <summary>
    /// Stored by the constructor and returned unchanged by GetHost.
    /// </summary>
    private IGraphicsFactory host;

    /// <summary>
    /// GDI+ save points, one per SaveState, popped by RestoreState; AddLine also pushes one and
    /// pops it straight away.
    /// </summary>
    private readonly Stack<GraphicsState> graphicsStates = new Stack<GraphicsState>();

    /// <summary>
    /// Style states in step with graphicsStates; the element pushed by the constructor is never
    /// popped, so Peek always has a state to return.
    /// </summary>
    private readonly Stack<GraphicsElement3> states = new Stack<GraphicsElement3>();

    public GdiCanvas(IGraphicsFactory factory, IValueHolder4 pathFactory, int width, int height)
    {
        this.pathFactory = pathFactory;
        // The base state has to exist before CurrentState().SetOwner is called further down.
        states.Push(new GraphicsElement3());
        SetHost(factory);
        currentPath = (PathBuilder10)pathFactory.GetValue();
        stringFormat = new StringFormat(StringFormat.GenericTypographic);
        // Starts from the typographic format and also counts trailing spaces when measuring.
        stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
        CurrentState().SetOwner(this);
        CreateSurface(new Rectangle(0, 0, width, height), out canvasBitmap, out canvasGraphics);
    }

    /// <summary>Gets the drawing surface</summary>
    internal Graphics GetGraphics()
    {
        return canvasGraphics;
    }

    internal IGraphicsFactory GetHost()
    {
        return host;
    }

    private void SetHost(IGraphicsFactory value)
    {
        host = value;
    }

    internal GraphicsElement3 CurrentState()
    {
        // Peek rather than Pop, so reading the state never changes the stack.
        return states.Peek();
    }

    /// <summary>
    /// Gets whether the given coordinates are on the fill area of the current graphics path.
    /// </summary>
    /// <param name="x">The x coordinate</param>
    /// <param name="y">The y coordinate</param>
    /// <param name="fillRule">The fill mode</param>
    public bool HitTestImage(float x, float y, FillRule3 fillRule)
    {
        // Works on a clone because IsVisibleInFill overwrites FillMode, which would otherwise
        // change the fill rule of the current path.
        return IsVisibleInFill((GraphicsPath)currentPath.dneu().Clone(), x, y, fillRule);
    }

    private bool IsVisibleInFill(GraphicsPath path, double x, double y, FillRule3 fillRule)
    {
        // The fill rule decides whether points in self-overlapping or nested areas count as
        // inside.
        path.FillMode = DrawingConverter.ToFillMode(fillRule);
        return path.IsVisible(new PointF((float)x, (float)y));
    }

    /// <summary>
    /// Gets whether the given coordinates are on the stroke area of the current graphics path.
    /// </summary>
    /// <param name="x">The x coordinate</param>
    /// <param name="y">The y coordinate</param>
    public bool HitTestPoint(float x, float y)
    {
        return IsVisibleOnOutline((GraphicsPath)currentPath.dneu().Clone(), x, y);
    }

    /// <summary>
    /// Tests against the pen CreatePen builds from the current state, so width, joins, caps and
    /// dashes all affect the result.
    /// </summary>
    private bool IsVisibleOnOutline(GraphicsPath path, double x, double y)
    {
        using Pen pen = CreatePen();
        return path.IsOutlineVisible((float)x, (float)y, pen);
    }

    /// <summary>Clears the current path</summary>
    public void ResetPath()
    {
        currentPath.__nff7af0833b8564bed7f678e5();
    }

    internal PointF GetCurrentPoint()
    {
        return currentPath.dnen();
    }

    public void AddLine(float x, float y, float width, float height)
    {
        // Saves first because SetClip replaces the clip; Restore puts the earlier clip back, and
        // the push and pop leave the stack as it was.
        graphicsStates.Push(canvasGraphics.Save());
        canvasGraphics.SetClip(new RectangleF(x, y, width, height));
        // Clear to transparent inside the clip, so only the given rectangle is erased to fully
        // transparent pixels.
        canvasGraphics.Clear(Color.Transparent);
        canvasGraphics.Restore(graphicsStates.Pop());
    }

    /// <summary>
    /// Creates a save point using the <see cref="M:System.Drawing.Graphics.Save" /> method, and pushes that object onto the
    /// current stack.
    /// </summary>
    public void SaveState()
    {
        // Saves the GDI+ state and a deep copy of the current style together, so later style
        // changes affect only the copy.
        graphicsStates.Push(canvasGraphics.Save());
        states.Push((GraphicsElement3)states.Peek().DeepCopy());
    }

    /// <summary>
    /// Restores the last saved graphics state
    /// </summary>
    public void RestoreState()
    {
        // Stack.Pop throws InvalidOperationException when no save point is left, so calls must
        // pair with SaveState.
        canvasGraphics.Restore(graphicsStates.Pop());
        // The check keeps the constructor's base state, so CurrentState keeps working after an
        // extra restore.
        if (states.Count > 1)
        {
            states.Pop();
        }
    }

    /// <summary>
    /// Closes the current path
    /// </summary>
    public void ClosePath()
    {
        currentPath.__nd7e435e8ab07035f6ae380b3();
    }

    public void AddEllipse(double x, double y, double width, double height, double angle)
    {
        // Coordinates are narrowed from double to float, and so lose precision beyond float range.
        currentPath.__nd123e7246a9978263656c96a((float)x, (float)y, (float)width, (float)height, (float)angle);
    }

    public void AddRectangleClipped(double x, double y, double radiusX, double radiusY, double rotation, bool counterClockwise)
    {
        currentPath.__n66246d6042c78398ea485e7b((float)x, (float)y, (float)radiusX, (float)radiusY, (float)rotation, counterClockwise);
    }

    public void AddArcClipped(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool counterClockwise)
    {
        currentPath.__n51d822e0d03d113e7fd825fd((float)x, (float)y, (float)radiusX, (float)radiusY, (float)rotation, (float)startAngle, (float)endAngle, counterClockwise);
    }

    /// <summary>
    /// Builds a shadow of the given image: its alpha channel, moved by the shadow offset,
    /// optionally blurred and tinted with the shadow color.
    /// </summary>
    private Tuple<int, int, Uint8ClampedArray> CreateShadow(Tuple<int, int, Uint8ClampedArray> image, Point origin)
    {
        // Returns null when there is nothing to draw: the color is fully transparent, or all three
        // values used below as x offset, y offset and blur are zero.
        Color color = CurrentState().GetColor();
        if (color.A == 0 || (CurrentState().GetOpacity() == 0.0f && CurrentState().GetMiterLimit() == 0.0f && CurrentState().GetStrokeWidth() == 0.0f))
        {
            return null;
        }

        int width = ((System.Drawing.Image)canvasBitmap).Width;
        int height = ((System.Drawing.Image)canvasBitmap).Height;
        // The shadow buffer is canvas sized, four bytes per pixel, so CompositeImage can index it
        // with absolute canvas coordinates.
        Uint8ClampedArray data = new Uint8ClampedArray(new ArrayBuffer(new byte[((System.Drawing.Image)canvasBitmap).Width * 4 * ((System.Drawing.Image)canvasBitmap).Height]));
        Tuple<int, int, Uint8ClampedArray> shadow = Tuple.Create(width, height, data);
        // An offset larger than the canvas would move the whole shadow off the canvas, so no
        // shadow is built.
        if (CurrentState().GetOpacity() > (float)width || CurrentState().GetMiterLimit() > (float)height)
        {
            return null;
        }

        int sourceStride = image.Item1 * 4;
        int targetStride = width * 4;
        // The value from GetOpacity is used as the x offset and the one from GetMiterLimit as the
        // y offset; each source column i lands at canvas column offset + origin.X + i.
        for (int i = 0, x = (int)CurrentState().GetOpacity() + origin.X; i < image.Item1; i++, x++)
        {
            for (int j = 0, y = (int)CurrentState().GetMiterLimit() + origin.Y; j < image.Item2; j++, y++)
            {
                // Pixels pushed outside the canvas are dropped rather than wrapped into the next
                // row.
                if (x >= 0 && y >= 0 && x < ((System.Drawing.Image)canvasBitmap).Width && y < ((System.Drawing.Image)canvasBitmap).Height)
                {
                    int sourceIndex = j * sourceStride + i * 4;
                    int targetIndex = y * targetStride + x * 4;
                    // Only alpha is copied; the color bytes stay zero until the tint loop below.
                    data[targetIndex + 3] = image.Item3[sourceIndex + 3];
                }
            }
        }

        // A positive value from GetStrokeWidth blurs the shadow with radius value / 4 in integer
        // division; for example 10 gives 2 and 3 gives 0.
        if (CurrentState().GetStrokeWidth() > 0.0f)
        {
            GaussianBlur blur = new GaussianBlur(shadow);
            shadow = blur.Apply((int)CurrentState().GetStrokeWidth() / 4);
            data = shadow.Item3;
        }

        // Tints every pixel with the shadow color in B, G, R, A byte order and scales its alpha by
        // the color's alpha; for example alpha 200 with color alpha 128 gives about 100.
        for (int m = 0; m < data.Length; m += 4)
        {
            data[m + 2] = CurrentState().GetColor().R;
            data[m + 1] = CurrentState().GetColor().G;
            data[m] = CurrentState().GetColor().B;
            data[m + 3] = (byte)(data[m + 3] * CurrentState().GetColor().A / 255.0f);
        }

        return shadow;
    }

    /// <summary>Move to the specified location</summary>
    /// <param name="point">New position</param>
    public void MoveTo(PointF point)
    {
        currentPath.dneq(point.X, point.Y);
    }

    /// <summary>Draws a line from the current location to the end point</summary>
    /// <param name="point">End position</param>
    public void LineTo(PointF point)
    {
        currentPath.dner(point.X, point.Y);
    }

    /// <summary>
    /// Adds a rectangular sub-path to the current path
    /// </summary>
    /// <param name="rect">The rectangle</param>
    public void AddRectangle(RectangleF rect)
    {
        currentPath.__n9ceac45efc710f6ca5b12b95(rect.X, rect.Y, rect.Width, rect.Height);
    }

    /// <summary>Adds a curve using a set of control points</summary>
    /// <param name="control1">The first control point</param>
    /// <param name="control2">The second control point</param>
    /// <param name="end">The end point</param>
    public void CurveTo(PointF control1, PointF control2, PointF end)
    {
        currentPath.__ne6c68d248cdfce8a721bd380(control1.X, control1.Y, control2.X, control2.Y, end.X, end.Y);
    }

    /// <summary>
    /// Converts a paint to a GDI+ brush
    /// </summary>
    /// <param name="paint">The paint to be converted</param>
    internal Brush GetBrush(IPaint paint)
    {
        IMatrixBrush brush = null;
        // Matrix brushes build their own GDI+ brush; every other paint goes through
        // DrawingConverter.ToBrush.
        if (!(paint is IMatrixBrush matrixBrush))
        {
            return DrawingConverter.ToBrush(paint);
        }

        brush = matrixBrush;
        return brush.__n3c8b9b2ff6be864f2debbb42();
    }

    /// <summary>
    /// Creates a GDI+ pen from the stroke settings of the current state
    /// </summary>
    private Pen CreatePen()
    {
        using Brush brush = GetBrush(CurrentState().EndPoint());
        Pen pen = new Pen(brush);
        // Width, caps, join, miter limit, dash offset and dashes all come from the current state;
        // both line ends use the same cap.
        pen.Width = CurrentState().Width();
        pen.StartCap = DrawingConverter.ToLineCap(CurrentState().Background());
        pen.EndCap = DrawingConverter.ToLineCap(CurrentState().Background());
        pen.LineJoin = DrawingConverter.ToLineJoin(CurrentState().Border());
        pen.MiterLimit = CurrentState().Height();
        // GDI+ measures dash offsets and dash lengths in multiples of the pen width, so the
        // state's pixel values are divided by the width.
        pen.DashOffset = CurrentState().Opacity() / pen.Width;
        // A null or empty dash array gives a solid line.
        if (CurrentState().Weights() != null && CurrentState().Weights().Length != 0)
        {
            int count = CurrentState().Weights().Length;
            float[] array = new float[count];
            for (int i = 0; i < count; i++)
            {
                // For example width 2 and dashes 6 and 2 become 3 and 1, which GDI+ draws as 6 and
                // 2 pixels.
                array[i] = CurrentState().Weights()[i] / CurrentState().Width();
            }

            pen.DashPattern = array;
            pen.DashStyle = DashStyle.Custom;
        }
        else
        {
            pen.DashStyle = DashStyle.Solid;
        }

        return pen;
    }

    /// <summary>Draws the outline of the current drawing path</summary>
    public void BeginPath()
    {
        // Strokes the current path without filling it, despite the method name.
        RenderPath(currentPath.dneu(), true, false);
    }

    /// <summary>Draws the outline of the given path</summary>
    /// <param name="path">The path to outline</param>
    public void Stroke(GraphicsPath path)
    {
        RenderPath(path, true, false);
    }

    /// <summary>Fills the specified rectangle</summary>
    /// <param name="x">X-coordinate of the rectangle</param>
    /// <param name="y">Y-coordinate of the rectangle</param>
    /// <param name="width">Width of the rectangle</param>
    /// <param name="height">Height of the rectangle</param>
    public void ClipRect(float x, float y, float width, float height)
    {
        // Swaps in a fresh path so the filled rectangle does not touch the caller's path; finally
        // restores it even if drawing throws.
        PathBuilder10 savedPath = currentPath;
        try
        {
            currentPath = (PathBuilder10)pathFactory.GetValue();
            // Negative sizes are flipped first so the rectangle has positive width and height.
            AddRectangle(NormalizeRect(x, y, width, height));
            // Fills with the nonzero rule, so the call paints the rectangle rather than clipping
            // to it.
            FillImage(FillRule3.NonZero);
        }
        finally
        {
            currentPath = savedPath;
        }
    }

    /// <summary>Draws the outline of the specified rectangle</summary>
    /// <param name="x">The x-coordinate of the rectangle</param>
    /// <param name="y">The y-coordinate of the rectangle</param>
    /// <param name="width">The width of the rectangle</param>
    /// <param name="height">The height of the rectangle</param>
    public void StrokeRect(float x, float y, float width, float height)
    {
        // The same swap as ClipRect, but BeginPath strokes the rectangle's outline.
        PathBuilder10 savedPath = currentPath;
        try
        {
            currentPath = (PathBuilder10)pathFactory.GetValue();
            AddRectangle(NormalizeRect(x, y, width, height));
            BeginPath();
        }
        finally
        {
            currentPath = savedPath;
        }
    }

    /// <summary>Fills the current drawing path</summary>
    /// <param name="fillRule">Fill mode</param>
    public void FillImage(FillRule3 fillRule)
    {
        GraphicsPath path = currentPath.dneu();
        // Sets FillMode on the path returned by dneu, then fills only, without a stroke.
        path.FillMode = DrawingConverter.ToFillMode(fillRule);
        RenderPath(path, false, true);
    }

    /// <summary>Fills the given path</summary>
    /// <param name="path">The path to fill</param>
    /// <param name="fillRule">Fill mode</param>
    public void Fill(GraphicsPath path, FillRule3 fillRule)
    {
        path.FillMode = DrawingConverter.ToFillMode(fillRule);
        RenderPath(path, false, true);
    }

    /// <summary>
    /// Intersects the clip with the current path using the supplied fill mode
    /// </summary>
    /// <param name="fillRule">Fill mode</param>
    public void DrawImage(FillRule3 fillRule)
    {
        // Clips instead of drawing: the path's area is intersected with the existing clip, so
        // clipping can only shrink until a RestoreState.
        GraphicsPath path = currentPath.dneu();
        path.FillMode = DrawingConverter.ToFillMode(fillRule);
        // The region is disposed once SetClip has applied it.
        using var region = new System.Drawing.Region(path);
        canvasGraphics.SetClip(region, CombineMode.Intersect);
    }

    /// <summary>
    /// Intersects the clip with the given path using the supplied fill mode
    /// </summary>
    /// <param name="path">The clip path</param>
    /// <param name="fillRule">Fill mode</param>
    internal void Clip(GraphicsPath path, FillRule3 fillRule)
    {
        path.FillMode = DrawingConverter.ToFillMode(fillRule);
        using var region = new System.Drawing.Region(path);
        canvasGraphics.SetClip(region, CombineMode.Intersect);
    }

    /// <summary>Fills and outlines the current drawing path</summary>
    /// <param name="fillRule">Fill mode</param>
    public void FillAndStroke(FillRule3 fillRule)
    {
        GraphicsPath graphicsPath = currentPath.dneu();
        graphicsPath.FillMode = DrawingConverter.ToFillMode(fillRule);
        // Both flags are set, and RenderPath fills before it strokes, so the outline is drawn over
        // the fill.
        RenderPath(graphicsPath, true, true);
    }

    /// <summary>
    /// Measures the length of a string
    /// </summary>
    /// <param name="text">The string whose length to measure</param>
    /// <returns>The length of the string in the current size and font</returns>
    public float MeasureString(string text)
    {
        // Gets the advance width from the font metrics held by the state, passing the value from
        // Rotation() as the size.
        float length = ((ValueHolder12<IFontMetrics>)CurrentState().Alignment()).GetValue().GetAdvance(text, CurrentState().Rotation());
        // Extra spacing goes between characters only, so "abc" with a spacing of 2 gains 4; empty
        // or one-character strings get none.
        if (!string.IsNullOrEmpty(text) && text.Length > 1)
        {
            length += CurrentState().GetShadowY() * (text.Length - 1);
        }

        return length;
    }

    /// <summary>Draws the supplied text and fill</summary>
    /// <param name="text">The string of text to draw</param>
    /// <param name="point">The point at which to start drawing the text</param>
    public void FillText(string text, PointF point)
    {
        DrawText(text, point, false);
    }

    /// <summary>Draws the supplied text with outline and no fill</summary>
    /// <param name="text">The string of text to draw</param>
    /// <param name="point">The point at which to start drawing the text</param>
    public void StrokeText(string text, PointF point)
    {
        DrawText(text, point, true);
    }

    private void DrawText(string text, PointF origin, bool stroke)
    {
        float offset = 0f;
        // GetTransform returns the current state, so font, size and spacing come from the top of
        // the state stack.
        IFontMetrics font = ((ValueHolder12<IFontMetrics>)GetTransform().Alignment()).GetValue();
        // Size over the font's GetLeft value, then divided by 0.75, gives the scale the glyph
        // outlines are drawn at.
        float scale = GetTransform().Rotation() / font.GetLeft();
        scale /= 0.75f;
        // The code table maps characters to keys and then to drawable glyphs.
        ICodeTable codeTable = font.CreateKerning(false);
        foreach (char ch in text)
        {
            // Spaces draw nothing but still advance the pen position below.
            if (!ch.Equals(' '))
            {
                int key = codeTable.__nf8a7b7892941c085d3cdadf4(ch);
                // Each glyph gets its own PathWriter, so glyph outlines never mix with the
                // canvas's current path.
                PathWriter writer = new PathWriter(new ObjectFactory10());
                codeTable.GetMap()[key].Draw(writer, scale);
                IGraphicsState3 glyphPath = writer.GetTarget();
                // Moves the glyph outline to the start point plus the advance of all earlier
                // characters.
                glyphPath.__nabce061c864cc142180ba4b9(new TransformMatrix(1f, 0f, 0f, 1f, origin.X + offset, origin.Y));
                if (stroke)
                {
                    BeginStyledPath(glyphPath);
                }
                else
                {
                    // Fills with the fill rule reported by the glyph path.
                    FillImageWithStyle(glyphPath, glyphPath.__n9c63accbcfb5884a9aabdce2());
                }
            }

            // The advance is divided by 0.75 like the scale above, then the spacing from
            // GetShadowY is added after each character.
            offset += font.GetAdvance(ch.ToString(), GetTransform().Rotation()) / 0.75f;
            offset += GetTransform().GetShadowY();
        }
    }

    /// <summary>
    /// Reports whether every pixel equals the top-left one, stopping at the first mismatch; a 1x1
    /// image is always uniform.
    /// </summary>
    private bool IsUniformColor(Bitmap image, out Color color)
    {
        color = image.GetPixel(0, 0);
        for (int i = 0; i < ((System.Drawing.Image)image).Width; i++)
        {
            for (int j = 0; j < ((System.Drawing.Image)image).Height; j++)
            {
                if (!color.Equals(image.GetPixel(i, j)))
                {
                    return false;
                }
            }
        }

        return true;
    }

    public void DrawEncodedImage(byte[] data, ImageFormat3 format, RectangleF destination)
    {
        using MemoryStream memoryStream = new MemoryStream(data);
        using Image image = Image.FromStream(memoryStream);
        GraphicsUnit unit = GraphicsUnit.Pixel;
        // The source rectangle is the whole image, in pixel units.
        RectangleF srcRect = image.GetBounds(ref unit);
        Color color;
        // When compositing is needed the image is drawn at destination size into a scratch bitmap,
        // which CompositeBitmap then blends in with alpha, blend mode and shadow.
        if (NeedsCompositing())
        {
            using Bitmap bitmap = new Bitmap((int)destination.Width, (int)destination.Height);
            using Graphics graphics = Graphics.FromImage(bitmap);
            graphics.PageUnit = GraphicsUnit.Pixel;
            graphics.PageScale = 1f;
            // GetIsVisible chooses between the canvas's interpolation mode and nearest neighbor.
            graphics.InterpolationMode = (CurrentState().GetIsVisible() ? canvasGraphics.InterpolationMode : InterpolationMode.NearestNeighbor);
            PointF[] destPoints = new PointF[3]
            {
                new PointF(0f, 0f),
                new PointF(destination.Width, 0f),
                new PointF(0f, destination.Height)
            };
            // When the image is enlarged more than tenfold on either axis and is a single color, a
            // plain fill of that color replaces the scaled drawing.
            if (!((destination.Width / image.Width > 10f || destination.Height / image.Height > 10f) && image is Bitmap sourceBitmap && IsUniformColor(sourceBitmap, out color)))
            {
                graphics.DrawImage(image, destPoints, srcRect, unit);
            }
            else
            {
                graphics.FillRectangle(new SolidBrush(color), 0f, 0f, destination.Width, destination.Height);
            }

            // Scratch coordinates start at zero, so the bitmap is placed at the destination corner
            // truncated to whole pixels.
            CompositeBitmap(bitmap, new Point((int)destination.X, (int)destination.Y));
            return;
        }

        // Three points give upper-left, upper-right and lower-left corners, which is how DrawImage
        // maps the image onto a rectangle.
        PointF[] destPoints2 = new PointF[3]
        {
            destination.Location,
            new PointF(destination.X + destination.Width, destination.Y),
            new PointF(destination.X, destination.Y + destination.Height)
        };
        System.Drawing.Drawing2D.InterpolationMode interpolationMode;
        if (!((destination.Width / image.Width > 10f || destination.Height / image.Height > 10f) && image is Bitmap imageBitmap && IsUniformColor(imageBitmap, out color)))
        {
            // The interpolation mode is swapped only for this one DrawImage call and then set
            // back.
            interpolationMode = canvasGraphics.InterpolationMode;
            canvasGraphics.InterpolationMode = (CurrentState().GetIsVisible() ? interpolationMode : InterpolationMode.NearestNeighbor);
            canvasGraphics.DrawImage(image, destPoints2, srcRect, unit);
            canvasGraphics.InterpolationMode = interpolationMode;
        }
        else
        {
            using SolidBrush brush = new SolidBrush(color);
            // The uniform-color path fills the destination directly, with no interpolation.
            canvasGraphics.FillRectangle(brush, destination);
        }
    }

    public IShapeStyle2 GetTransform()
    {
        return CurrentState();
    }

    public void Dispose()
    {
        // Each field is nulled after disposal, so a second Dispose call finds nothing to dispose.
        if (canvasGraphics != null)
        {
            canvasGraphics.Dispose();
            canvasGraphics = null;
        }

        if (canvasBitmap != null)
        {
            ((System.Drawing.Image)canvasBitmap).Dispose();
            canvasBitmap = null;
        }
    }

    private RectangleF InflateForStroke(RectangleF bounds)
    {
        // Without a stroke paint, or with zero width, a stroke adds nothing to the bounds.
        if (CurrentState().EndPoint() == null || CurrentState().Width().Equals(0f))
        {
            return bounds;
        }

        // A stroke reaches half its width past the path.
        float inflate = CurrentState().Width() / 2f;
        // Miter joins can stick out further: the half width is multiplied by the miter limit, or
        // by the square root of 2 when the limit is below that and the cap is square; for example
        // width 4 with miter limit 10 inflates by 20.
        if (CurrentState().Border() == uww.Miter)
        {
            float miterLimit = CurrentState().Height();
            if (miterLimit < Math.Sqrt(2.0) && CurrentState().Background() == Alignment5.Square)
            {
                inflate *= (float)Math.Sqrt(2.0);
            }
            else
            {
                inflate *= miterLimit;
            }
        }

        bounds.Inflate(inflate, inflate);
        return bounds;
    }

    private RectangleF TransformBounds(RectangleF bounds)
    {
        // With no transform in the state the bounds are already in canvas space.
        if (CurrentState().Content() == null)
        {
            return bounds;
        }

        IPathBuilder4 matrix = CurrentState().Content();
        PointF[] array = new PointF[4]
        {
            new PointF(bounds.Left, bounds.Top),
            new PointF(bounds.Right, bounds.Top),
            new PointF(bounds.Right, bounds.Bottom),
            new PointF(bounds.Left, bounds.Bottom)
        };
        // The corners are read back from the array after AddPoints.
        matrix.AddPoints(array);
        // Takes the smallest and largest of the four transformed corners, so a rotated rectangle
        // gives the box around all of them.
        float left = Math.Min(Math.Min(array[0].X, array[1].X), Math.Min(array[2].X, array[3].X));
        float top = Math.Min(Math.Min(array[0].Y, array[1].Y), Math.Min(array[2].Y, array[3].Y));
        return new RectangleF(left, top, Math.Max(Math.Max(array[0].X, array[1].X), Math.Max(array[2].X, array[3].X)) - left, Math.Max(Math.Max(array[0].Y, array[1].Y), Math.Max(array[2].Y, array[3].Y)) - top);
    }

    private bool NeedsCompositing()
    {
        // Drawing goes straight to the canvas only when alpha is 1, the blend mode is Normal and
        // no shadow would be drawn; that shadow test matches the one CreateShadow uses to return
        // null.
        if (CurrentState().GetShadowX() == 1f && CurrentState().GetFill() == CompositeMode.Normal)
        {
            if (CurrentState().GetColor().A != 0 && (CurrentState().GetOpacity() != 0f || CurrentState().GetMiterLimit() != 0f || !(CurrentState().GetStrokeWidth() == 0f)))
            {
                return true;
            }

            return false;
        }

        return true;
    }

    private void RenderPath(GraphicsPath path, bool stroke, bool fill)
    {
        if (NeedsCompositing())
        {
            // The scratch bitmap's area is the path bounds grown for the stroke, moved into canvas
            // space, and then padded by a pixel on each side for antialiased edges.
            System.Drawing.RectangleF rectangleF = TransformBounds(InflateForStroke(path.GetBounds()));
            rectangleF.Inflate(1f, 1f);
            // Floor on the corner and ceiling on the size make whole-pixel bounds; for example x
            // 3.4 with width 10.2 gives x 3 and width 11.
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle((int)Math.Floor(rectangleF.X), (int)Math.Floor(rectangleF.Y), (int)Math.Ceiling(rectangleF.Width), (int)Math.Ceiling(rectangleF.Height));
            using Bitmap bitmap = RenderPathToBitmap(path, stroke, fill, rect);
            CompositeBitmap(bitmap, rect.Location);
            return;
        }

        if (fill)
        {
            Brush brush = GetBrush(CurrentState().StartPoint());
            try
            {
                // The direct path draws with canvasGraphics and whatever clip and transform it
                // holds.
                canvasGraphics.FillPath(brush, path);
                if (brush is TextureBrush textureBrush)
                {
                    // A texture brush's image is disposed along with the brush itself.
                    textureBrush.Image.Dispose();
                }
            }
            finally
            {
                if (brush != null)
                {
                    ((System.IDisposable)brush).Dispose();
                }
            }
        }

        if (stroke)
        {
            Pen pen = CreatePen();
            try
            {
                canvasGraphics.DrawPath(pen, path);
                if (pen.Brush != null)
                {
                    Brush brush2 = pen.Brush;
                    try
                    {
                        if (pen.Brush is TextureBrush textureBrush2)
                        {
                            textureBrush2.Image.Dispose();
                        }

                        return;
                    }
                    finally
                    {
                        if (brush2 != null)
                        {
                            ((System.IDisposable)brush2).Dispose();
                        }
                    }
                }
            }
            finally
            {
                if (pen != null)
                {
                    ((System.IDisposable)pen).Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Blends RGBA pixel data into the canvas at origin within the current clip, optionally
    /// blending the shadow first; alpha scales the source and shadow opacity.
    /// </summary>
    internal void CompositeImage(Tuple<int, int, Uint8ClampedArray> image, Point origin, TransformBase blender, float alpha, bool withShadow)
    {
        Tuple<int, int, Uint8ClampedArray> shadow = (withShadow ? CreateShadow(image, origin) : null);
        int width = image.Item1;
        int height = image.Item2;
        using Region clip = canvasGraphics.Clip;
        // Graphics.Clip is in world coordinates; applying the transform moves it into the bitmap's
        // pixel coordinates used below.
        clip.Transform(canvasGraphics.Transform);
        bool isInfinite = clip.IsInfinite(canvasGraphics);
        // An infinite clip means the whole canvas; the rectangle is then trimmed to the bitmap in
        // either case.
        Rectangle rect = (isInfinite ? new Rectangle(0, 0, ((System.Drawing.Image)canvasBitmap).Width, ((System.Drawing.Image)canvasBitmap).Height) : Rectangle.Round(clip.GetBounds(canvasGraphics)));
        rect.Intersect(new Rectangle(0, 0, ((System.Drawing.Image)canvasBitmap).Width, ((System.Drawing.Image)canvasBitmap).Height));
        Rectangle imageRect = new Rectangle(origin.X, origin.Y, width, height);
        // Nothing is written when the clip misses the canvas or the image.
        if (rect.IsEmpty || !clip.GetBounds(canvasGraphics).IntersectsWith(imageRect))
        {
            return;
        }

        // Locks only the clipped rectangle; the indexing below assumes four bytes per pixel, as in
        // a bitmap created by the Bitmap(width, height) constructor.
        BitmapData bitmapData = canvasBitmap.LockBits(rect, ImageLockMode.ReadWrite, ((System.Drawing.Image)canvasBitmap).PixelFormat);
        byte[] array = new byte[bitmapData.Stride * rect.Height];
        System.Runtime.InteropServices.Marshal.Copy(bitmapData.Scan0, array, 0, array.Length);
        Uint8ClampedArray source = image.Item3;
        int x = rect.Left;
        int column = 0;
        // Walks every pixel of the clip rectangle, not just the image, so a shadow outside the
        // image is drawn and the blender still runs where the source is transparent.
        while (x < rect.Right)
        {
            int y = rect.Top;
            int row = 0;
            while (y < rect.Bottom)
            {
                if (isInfinite || clip.IsVisible(x, y))
                {
                    int index;
                    float srcRed;
                    float srcGreen;
                    float srcBlue;
                    float srcAlpha;
                    if (x < imageRect.Left || x >= imageRect.Right || y < imageRect.Top || y >= imageRect.Bottom)
                    {
                        // Pixels outside the image use a fully transparent source.
                        srcAlpha = (srcBlue = (srcGreen = (srcRed = 0f)));
                    }
                    else
                    {
                        // Source data is RGBA in rows of image.Item1 pixels, as GetPixelData
                        // produces.
                        index = (y - imageRect.Top) * image.Item1 * 4 + (x - imageRect.Left) * 4;
                        srcAlpha = source[index + 3] / 255f * alpha;
                        srcBlue = source[index + 2] / 255f;
                        srcGreen = source[index + 1] / 255f;
                        srcRed = source[index] / 255f;
                    }

                    // Destination bytes are read from the locked buffer in B, G, R, A order,
                    // indexed relative to the locked rectangle.
                    index = row * bitmapData.Stride + column * 4;
                    float dstAlpha = array[index + 3] / 255f;
                    float dstRed = array[index + 2] / 255f;
                    float dstGreen = array[index + 1] / 255f;
                    float dstBlue = array[index] / 255f;
                    float red;
                    float green;
                    float blue;
                    float resultAlpha;
                    if (shadow != null)
                    {
                        // The shadow is canvas sized, so it is indexed with absolute x and y
                        // rather than the locked-rectangle offsets.
                        int shadowIndex = y * shadow.Item1 * 4 + x * 4;
                        float shadowRed = shadow.Item3[shadowIndex + 2] / 255f;
                        float shadowGreen = shadow.Item3[shadowIndex + 1] / 255f;
                        float shadowBlue = shadow.Item3[shadowIndex] / 255f;
                        float shadowAlpha = shadow.Item3[shadowIndex + 3] / 255f * alpha;
                        // The shadow is blended onto the destination first, and its result becomes
                        // the destination the source is blended onto.
                        blender.Transform(shadowRed, shadowGreen, shadowBlue, shadowAlpha, dstRed, dstGreen, dstBlue, dstAlpha, out red, out green, out blue, out resultAlpha);
                        dstRed = red;
                        dstGreen = green;
                        dstBlue = blue;
                        dstAlpha = resultAlpha;
                    }

                    blender.Transform(srcRed, srcGreen, srcBlue, srcAlpha, dstRed, dstGreen, dstBlue, dstAlpha, out red, out green, out blue, out resultAlpha);
                    // The blended colors are divided by the resulting alpha before being stored.
                    red /= resultAlpha;
                    blue /= resultAlpha;
                    green /= resultAlpha;
                    // Each channel is clamped to 0 to 1 and scaled to a byte with truncation, so
                    // 0.5 becomes 127 and values above 1 become 255.
                    array[index + 3] = (byte)((!(resultAlpha < 0f)) ? ((resultAlpha > 1f) ? 255u : ((uint)(resultAlpha * 255f))) : 0u);
                    array[index + 2] = (byte)((!(red < 0f)) ? ((red > 1f) ? 255u : ((uint)(red * 255f))) : 0u);
                    array[index + 1] = (byte)((!(green < 0f)) ? ((green > 1f) ? 255u : ((uint)(green * 255f))) : 0u);
                    array[index] = (byte)((!(blue < 0f)) ? ((blue > 1f) ? 255u : ((uint)(blue * 255f))) : 0u);
                }

                y++;
                row++;
            }

            x++;
            column++;
        }

        // The changed bytes are copied back before unlocking; without the copy the blend would be
        // lost.
        System.Runtime.InteropServices.Marshal.Copy(array, 0, bitmapData.Scan0, array.Length);
        canvasBitmap.UnlockBits(bitmapData);
    }

    private void CompositeBitmap(Bitmap image, Point location)
    {
        // Uses the state's blend handler and the value from GetShadowX as alpha, with the shadow
        // enabled.
        CompositeImage(GetPixelData(image, null), location, CurrentState().CreateContentHandler(), CurrentState().GetShadowX(), true);
    }

    /// <summary>
    /// Returns the bounds of the current path with padding based on stroke and caps.
    /// </summary>
    /// <returns>The bounding rectangle</returns>
    public RectangleF GetClipBounds()
    {
        // Gives the same bounds RenderPath computes, but without the one-pixel padding or rounding
        // to whole pixels.
        GraphicsPath graphicsPath = currentPath.dneu();
        RectangleF bounds = InflateForStroke(graphicsPath.GetBounds());
        return TransformBounds(bounds);
    }

    private RectangleF NormalizeRect(float x, float y, float width, float height)
    {
        // A negative size moves the start back by that amount; for example x 10 with width -4
        // becomes x 6 with width 4.
        if (width < 0f)
        {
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

    /// <summary>
    /// Prepares a drawing surface.
    /// </summary>
    /// <param name="size">Size of the bitmap</param>
    /// <param name="bitmap">The created bitmap</param>
    /// <param name="graphics">The graphics of the created bitmap</param>
    private void CreateSurface(Rectangle size, out Bitmap bitmap, out Graphics graphics)
    {
        // The default constructor creates a 32-bit ARGB bitmap, the layout the pixel loops here
        // index into.
        bitmap = new Bitmap(size.Width, size.Height);
        graphics = Graphics.FromImage(bitmap);
        // Pixel units at scale 1 keep drawing coordinates equal to bitmap pixels; antialiasing and
        // the high-quality modes affect every drawing call on this surface.
        graphics.PageUnit = GraphicsUnit.Pixel;
        graphics.PageScale = 1f;
        graphics.SmoothingMode = SmoothingMode.AntiAlias;
        graphics.CompositingQuality = CompositingQuality.HighQuality;
        graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
    }

    /// <summary>
    /// Renders the path into a separate bitmap.
    /// </summary>
    /// <param name="path">Path to draw</param>
    /// <param name="stroke">If true, stroke the path</param>
    /// <param name="fill">If true, fill the path</param>
    /// <param name="rect">Rectangle expressing the bounds</param>
    /// <returns>Constructed bitmap</returns>
    private Bitmap RenderPathToBitmap(GraphicsPath path, bool stroke, bool fill, Rectangle rect)
    {
        // The scratch surface is set up with the same settings as the canvas.
        CreateSurface(rect, out var bitmap, out var graphics);
        // The state's matrix is cloned so that adding the offset does not change the state itself.
        IPathBuilder4 matrix = ((CurrentState().Content() == null) ? new TransformMatrix() : CurrentState().Content().Clone());
        // Offsets by minus the rectangle's corner; the result is blended back at rect.Location by
        // CompositeBitmap.
        matrix.AppendPath(new TransformMatrix(1f, 0f, 0f, 1f, -rect.X, -rect.Y), MatrixOrderKind.Prepend);
        graphics.Transform = DrawingConverter.ToMatrix(matrix);
        if (fill)
        {
            Brush brush = GetBrush(CurrentState().StartPoint());
            try
            {
                graphics.FillPath(brush, path);
                if (brush is TextureBrush textureBrush)
                {
                    textureBrush.Image.Dispose();
                }
            }
            finally
            {
                if (brush != null)
                {
                    ((System.IDisposable)brush).Dispose();
                }
            }
        }

        if (stroke)
        {
            Pen pen = CreatePen();
            try
            {
                graphics.DrawPath(pen, path);
                if (pen.Brush != null)
                {
                    Brush brush2 = pen.Brush;
                    try
                    {
                        if (pen.Brush is TextureBrush textureBrush2)
                        {
                            textureBrush2.Image.Dispose();
                        }
                    }
                    finally
                    {
                        if (brush2 != null)
                        {
                            ((System.IDisposable)brush2).Dispose();
                        }
                    }
                }
            }
            finally
            {
                if (pen != null)
                {
                    ((System.IDisposable)pen).Dispose();
                }
            }
        }

        // The Graphics is disposed here, and the caller owns and disposes the returned bitmap.
        graphics.Dispose();
        return bitmap;
    }

    public void AddRectangle(double x, double y, double radiusX, double radiusY, double rotation)
    {
        // Forwards with counterClockwise set to false.
        AddRectangleClipped(x, y, radiusX, radiusY, rotation, false);
    }

    /// <summary>Draws a curve according to the parameters supplied and moves to the end point</summary>
    /// <param name="x1">X-coordinate of the first control point</param>
    /// <param name="y1">Y-coordinate of the first control point</param>
    /// <param name="x2">X-coordinate of the second control point</param>
    /// <param name="y2">Y-coordinate of the second control point</param>
    /// <param name="x3">X-coordinate of the end point</param>
    /// <param name="y3">Y-coordinate of the end point</param>
    public void AddCurve(double x1, double y1, double x2, double y2, double x3, double y3)
    {
        CurveTo(new PointF((float)x1, (float)y1), new PointF((float)x2, (float)y2), new PointF((float)x3, (float)y3));
    }

    /// <summary>Gets a flat RGBA byte array of the provided color bitmap.</summary>
    /// <param name="source">The bitmap.</param>
    /// <param name="region">The region of the bitmap to build.</param>
    /// <returns>The pixels</returns>
    public Tuple<int, int, Uint8ClampedArray> GetPixelData(Bitmap source, Rectangle? region)
    {
        // With no region given, the whole bitmap is read.
        if (!region.HasValue)
        {
            region = new Rectangle(0, 0, ((System.Drawing.Image)source).Width, ((System.Drawing.Image)source).Height);
        }
        else if (region.Value.Left >= ((System.Drawing.Image)source).Width || region.Value.Top >= ((System.Drawing.Image)source).Height)
        {
            // A region starting at or past the right or bottom edge gives an empty 0 by 0 result.
            return Tuple.Create(0, 0, new Uint8ClampedArray(new ArrayBuffer(new byte[0])));
        }

        // A region reaching past the edge is clipped; for example 100 by 50 with region (90, 40,
        // 20, 20) becomes (90, 40, 10, 10).
        if (region.Value.Right > ((System.Drawing.Image)source).Width || region.Value.Bottom > ((System.Drawing.Image)source).Height)
        {
            region = new Rectangle(region.Value.Left, region.Value.Top, Math.Min(region.Value.Width, ((System.Drawing.Image)source).Width - region.Value.Left), Math.Min(region.Value.Height, ((System.Drawing.Image)source).Height - region.Value.Top));
        }

        Rectangle value = region.Value;
        System.Drawing.Imaging.BitmapData bitmapData = source.LockBits(new Rectangle(value.X, value.Y, value.Width, value.Height), ImageLockMode.ReadWrite, ((System.Drawing.Image)source).PixelFormat);
        // Width and height come from the locked data, so they match the clipped region.
        ulong width = (ulong)bitmapData.Width;
        ulong height = (ulong)bitmapData.Height;
        int length = bitmapData.Stride * (int)height;
        byte[] array = new byte[length];
        // The output is packed at four bytes per pixel, with no row padding as there is in the
        // bitmap's stride.
        int stride = (int)width * 4;
        byte[] array2 = new byte[stride * (int)height];
        System.Runtime.InteropServices.Marshal.Copy(bitmapData.Scan0, array, 0, length);
        source.UnlockBits(bitmapData);
        for (int i = 0; i < region.Value.Width; i++)
        {
            for (int j = 0; j < region.Value.Height; j++)
            {
                // Swaps the first and third bytes of each pixel, turning the bitmap's B, G, R, A
                // order into R, G, B, A.
                array2[i * 4 + j * stride] = array[i * 4 + j * bitmapData.Stride + 2];
                array2[i * 4 + j * stride + 1] = array[i * 4 + j * bitmapData.Stride + 1];
                array2[i * 4 + j * stride + 2] = array[i * 4 + j * bitmapData.Stride];
                array2[i * 4 + j * stride + 3] = array[i * 4 + j * bitmapData.Stride + 3];
            }
        }

        return Tuple.Create((int)width, (int)height, new Uint8ClampedArray(new ArrayBuffer(array2)));
    }

    /// <summary>
    /// Gets the pixels of the given region of the drawing bitmap.
    /// </summary>
    /// <param name="x">The x.</param>
    /// <param name="y">The y.</param>
    /// <param name="width">The width.</param>
    /// <param name="height">The height.</param>
    /// <returns>The specified region of the bitmap</returns>
    public Tuple<int, int, Uint8ClampedArray> MeasureText(float x, float y, float width, float height)
    {
        // Coordinates are truncated toward zero, so 2.9 becomes 2.
        return GetPixelData(canvasBitmap, new Rectangle((int)x, (int)y, (int)width, (int)height));
    }

    /// <summary>
    /// Puts the given pixels onto the drawing bitmap at the given location.
    /// </summary>
    public void SetGlyph(Tuple<int, int, Uint8ClampedArray> image, int x, int y)
    {
        // Composites the pixels with ColorBlender3 at full alpha and no shadow; the current clip
        // still limits the pixels written.
        CompositeImage(image, new Point(x, y), new ColorBlender3(), 1f, false);
    }

    /// <summary>Adds a quadratic curve from the current point</summary>
    /// <param name="controlX">X-coordinate of the control point</param>
    /// <param name="controlY">Y-coordinate of the control point</param>
    /// <param name="endX">X-coordinate of the end point</param>
    /// <param name="endY">Y-coordinate of the end point</param>
    public void SetViewport(double controlX, double controlY, double endX, double endY)
    {
        PointF control = new PointF((float)controlX, (float)controlY);
        PointF end = new PointF((float)endX, (float)endY);
        // Turns the quadratic segment from the current point into the two cubic control points
        // CurveTo needs.
        PointF[] array = GeometryHelper4.GetBezierControlPoints(GetCurrentPoint(), control, end);
        CurveTo(array[0], array[1], end);
    }

    public void FillImageWithStyle(IGraphicsState3 path, FillRule3 fillRule)
    {
        // Converts the style path and fills it through the same RenderPath logic as Fill.
        Fill(DrawingConverter.ToGraphicsPath(path), fillRule);
    }

    public void BeginStyledPath(IGraphicsState3 path)
    {
        Stroke(DrawingConverter.ToGraphicsPath(path));
    }

    public void DrawImageWithStyle(IGraphicsState3 path, FillRule3 fillRule)
    {
        // Intersects the clip with the converted path, just like Clip.
        Clip(DrawingConverter.ToGraphicsPath(path), fillRule);
    }

    public bool HitTestImageWithStyle(IGraphicsState3 path, float x, float y, FillRule3 fillRule)
    {
        // Clones the converted path, as HitTestImage does, before the fill rule is set on it.
        return IsVisibleInFill((GraphicsPath)DrawingConverter.ToGraphicsPath(path).Clone(), x, y, fillRule);
    }

    public void AddArc(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle)
    {
        // Forwards with counterClockwise set to false.
        AddArcClipped(x, y, radiusX, radiusY, rotation, startAngle, endAngle, false);
    }

    public bool HitTestPointWithStyle(IGraphicsState3 path, float x, float y)
    {
        return IsVisibleOnOutline(DrawingConverter.ToGraphicsPath(path), x, y);
    }

    public void MoveTo(double x, double y)
    {
        MoveTo(new PointF((float)x, (float)y));
    }

    public void LineTo(double x, double y)
    {
        LineTo(new PointF((float)x, (float)y));
    }

    public void Restore()
    {
        // Calls SaveState, which pushes a save point and a copy of the current style.
        SaveState();
    }

    public void Save()
    {
        // Calls RestoreState, which pops the last save point.
        RestoreState();
    }

    public void AddRectangle(float x, float y, float width, float height)
    {
        AddRectangle(new RectangleF(x, y, width, height));
    }

    public void FillText(string text, float x, float y)
    {
        FillText(text, new PointF(x, y));
    }

    public void StrokeText(string text, float x, float y)
    {
        StrokeText(text, new PointF(x, y));
    }

    /// <summary>Writes glyph outlines into a path</summary>
    private sealed class PathWriter : IPathSink
    {
        private IGraphicsState3 target;

        public PathWriter(IValueHolder4 factory)
        {
            // The target is created once per writer, and every path command below forwards to it.
            SetTarget(factory.GetValue());
        }

        public IGraphicsState3 GetTarget()
        {
            return target;
        }

        private void SetTarget(IGraphicsState3 value)
        {
            target = value;
        }

        /// <summary>
        /// Glyph outlines call this; it forwards to the target's __nd7e435e8ab07035f6ae380b3
        /// method.
        /// </summary>
        public void BeginPath()
        {
            GetTarget().__nd7e435e8ab07035f6ae380b3();
        }

        /// <summary>Draws a line from the previous point to the given point</summary>
        /// <param name="point">The point to draw a line to</param>
        public void LineTo(PointF point)
        {
            GetTarget().__n8db9818cae257bd1245af5ad(point.X, point.Y);
        }

        /// <summary>Moves the path to the given point</summary>
        /// <param name="point">The point to move to</param>
        public void MoveTo(PointF point)
        {
            GetTarget().__n53e72500c2cf58edc777c758(point.X, point.Y);
        }

        /// <summary>Creates a quadratic curve through the control point to the end point</summary>
        /// <param name="control">Control point</param>
        /// <param name="end">End point</param>
        public void QuadraticTo(PointF control, PointF end)
        {
            // Passes the control and end coordinates straight through; no conversion to a cubic
            // curve happens here.
            GetTarget().__n031fc90c29a9144d3e2d1365(control.X, control.Y, end.X, end.Y);
        }

        /// <summary>Creates a curve using the supplied coordinates</summary>
        /// <param name="control1">First point</param>
        /// <param name="control2">Second point</param>
        /// <param name="end">Third point</param>
        public void BezierTo(PointF control1, PointF control2, PointF end)
        {
            GetTarget().__ne6c68d248cdfce8a721bd380(control1.X, control1.Y, control2.X, control2.Y, end.X, end.Y);
        }
    }
}
