/*
 * Rasterizes 2D drawing commands onto an in-memory GDI+ Bitmap that the constructor creates at the
 * requested size. Path-building calls append to currentPath, a path object created by builder, and
 * fill, stroke and clip calls take its GraphicsPath and draw or clip with it. Every drawing call
 * reads its style from the top of the layers stack. When RequiresCompositing reports true, a shape
 * is first rendered into a separate bitmap and then blended pixel by pixel into the surface by
 * CompositeImage; otherwise it is drawn directly through graphics. SaveState2 and RestoreState2
 * push and pop the GDI+ state and the layers stack together, and ReadPixels converts Bitmap bytes
 * into the width, height and byte buffer tuples that compositing works on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Provides a System.Drawing.Graphics-based implementation of <see cref="IGraphicsContext3"/>.
/// </summary>
internal sealed class GraphicsCanvas : IGraphicsContext3, IDisposable
{
    /// <summary>
    /// Target bitmap that every drawing and compositing operation writes into; CreateSurface makes
    /// it and Dispose releases it.
    /// </summary>
    private Bitmap surface;
    /// <summary>
    /// Graphics bound to surface. CompositeImage also reads its clip and transform to limit the
    /// per-pixel blend.
    /// </summary>
    private Graphics graphics;
    private StringFormat stringFormat;
    private IGraphicsBackend host;
    /// <summary>
    /// Creates new path objects: the initial currentPath and the temporary paths used by ClipRect
    /// and StrokeRectangle.
    /// </summary>
    private IIdentifiable builder;
    /// <summary>
    /// Path under construction. MoveTo, LineTo and the curve methods append to it, and FillPath,
    /// Reset, DrawPath and FillAndStroke render or clip with it.
    /// </summary>
    private IPathSource currentPath;
    /// <summary>
    /// Saved GDI+ states. SaveState2 pushes them together with layers and RestoreState2 pops them;
    /// DrawLine also uses the stack for a balanced push and pop.
    /// </summary>
    private readonly Stack<GraphicsState> graphicsStates = new Stack<GraphicsState>();
    /// <summary>
    /// Style layers. The top entry supplies the values read by CreatePen, InflateForStroke,
    /// TransformBounds, RequiresCompositing and CreateShadow.
    /// </summary>
    private readonly Stack<cvg> layers = new Stack<cvg>();

    /// <summary>
    /// Initializes a new instance of the <see cref="GraphicsCanvas"/> class.
    /// </summary>
    /// <param name="page">The graphics backend.</param>
    /// <param name="builder">The path builder.</param>
    /// <param name="width">The width for resulting bitmap.</param>
    /// <param name="height">The height for resulting bitmap.</param>
    public GraphicsCanvas(IGraphicsBackend page, IIdentifiable builder, int width, int height)
    {
        this.builder = builder;
        // A first layer is pushed before anything calls CurrentLayer, which uses Stack.Peek and
        // would throw on an empty stack.
        this.layers.Push(new cvg());

        this.SetHost(page);
        // The initial path comes from builder; ClipRect and StrokeRectangle later swap in fresh
        // ones the same way.
        this.currentPath = (IPathSource)builder.__n46ce73405cce94e00d9358c9();
        this.stringFormat = new StringFormat(StringFormat.GenericTypographic);
        // Trailing spaces are counted when this format measures text.
        this.stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
        this.CurrentLayer().ayyy(this);
        // Creates the target bitmap at width by height pixels with anti-aliased, high-quality GDI+
        // settings.
        this.CreateSurface(new Rectangle(0, 0, width, height), out this.surface, out this.graphics);
    }

    internal Graphics GetGraphics()
    {
        return this.graphics;
    }

    internal IGraphicsBackend GetHost()
    {
        return this.host;
    }

    private void SetHost(IGraphicsBackend page)
    {
        this.host = page;
    }

    internal cvg CurrentLayer()
    {
        return this.layers.Peek();
    }

    /// <summary>
    /// Tests whether hit the specified y.
    /// </summary>
    /// <param name="x">The x.</param>
    /// <param name="y">The y.</param>
    /// <param name="clippingMode">The clipping mode.</param>
    /// <returns><c>true</c> if [is visible] [the specified x]; otherwise, <c>false</c>.</returns>
    public bool HitTest(float x, float y, DrawMode clippingMode)
    {
        // The path is cloned, so setting FillMode for the test leaves the current path's fill rule
        // unchanged.
        GraphicsPath path = (GraphicsPath)this.currentPath.apjy().Clone();
        return HitTest(path, (double)x, (double)y, clippingMode);
    }

    private bool HitTest(GraphicsPath path, double x, double y, DrawMode clippingMode)
    {
        // The fill rule decides whether points inside overlapping or nested subpaths count as
        // inside.
        path.FillMode = GdiConverters.ConvertToFillMode(clippingMode);
        return path.IsVisible(new PointF((float)x, (float)y));
    }

    /// <summary>
    /// Tests whether the specified point is contained within this System.Drawing.Drawing2D.GraphicsPath using the specified System.Drawing.Graphics.
    /// </summary>
    /// <param name="x">The x-coordinate of the point to test.</param>
    /// <param name="y">The y-coordinate of the point to test.</param>
    /// <returns>
    /// true if the point is contained within this <see cref="T:System.Drawing.Drawing2D.GraphicsPath"/> when drawn using the
    ///             specified <see cref="T:System.Drawing.Graphics"/> and <see cref="T:System.Drawing.Pen"/>; otherwise, false.
    /// </returns>
    public bool IsOutlineVisible(float x, float y)
    {
        var gp = (GraphicsPath)this.currentPath.apjy().Clone();
        return IsOutlineVisible(gp, x, y);
    }

    private bool IsOutlineVisible(GraphicsPath path, double x, double y)
    {
        // The pen comes from the current layer, so the hit area grows with line width, caps and
        // joins; the pen is disposed after the test.
        using var pen = CreatePen();
        return path.IsOutlineVisible((float)x, (float)y, pen);
    }

    public void Stroke()
    {
        // Discards the current path without drawing it.
        this.currentPath.Clear();
    }

    internal PointF GetCurrentPoint()
    {
        return this.currentPath.apjr();
    }

    /// <summary>
    /// Clears the specified area to transparent.
    /// </summary>
    /// <param name="x">The x</param>
    /// <param name="y">The y</param>
    /// <param name="width">The width</param>
    /// <param name="height">The height</param>
    public void DrawLine(float x, float y, float width, float height)
    {
        // Clears the rectangle by clipping to it for the moment. The push and pop on
        // graphicsStates are balanced, so the caller's clip and the layers stack are left as they
        // were.
        this.graphicsStates.Push(this.graphics.Save());
        this.graphics.SetClip(new RectangleF(x, y, width, height));
        graphics.Clear(Color.Transparent);
        graphics.Restore(graphicsStates.Pop());
    }

    /// <summary>
    /// Saves the graphics state.
    /// </summary>
    public void SaveState2()
    {
        this.graphicsStates.Push(this.graphics.Save());
        // The new top layer comes from the previous top's __n38b6d3839ce4d60fbcb9c20a. Style
        // changes made after a save therefore go to the new entry, which RestoreState2 pops.
        this.layers.Push((cvg)this.layers.Peek().__n38b6d3839ce4d60fbcb9c20a());
    }

    /// <summary>
    /// Restores the graphics state.
    /// </summary>
    public void RestoreState2()
    {
        // Pops the GDI+ state pushed by the matching SaveState2, so saves and restores must be
        // paired.
        this.graphics.Restore(this.graphicsStates.Pop());
        // The base layer pushed by the constructor is kept, so CurrentLayer always has an entry to
        // peek.
        if (this.layers.Count > 1)
        {
            this.layers.Pop();
        }
    }

    public void BeginPath()
    {
        // Flushes the path object so that a new path can begin.
        this.currentPath.Flush();
    }

    public void FillRectangle(double x, double y, double radius, double startAngle, double endAngle)
    {
        // Appends to the current path only; nothing is drawn until a fill or stroke call.
        this.currentPath.DrawArc((float)x, (float)y, (float)radius, (float)startAngle, (float)endAngle);
    }

    public void DrawRectangle(double x, double y, double radius, double startAngle, double endAngle, bool anticlockwise)
    {
        this.currentPath.DrawRoundRect((float)x, (float)y, (float)radius, (float)startAngle, (float)endAngle, anticlockwise);
    }

    public void DrawCurve(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool anticlockwise)
    {
        this.currentPath.DrawPie((float)x, (float)y, (float)radiusX, (float)radiusY, (float)rotation, (float)startAngle, (float)endAngle, anticlockwise);
    }

    /// <summary>
    /// Builds a surface-sized shadow image from the alpha channel of bitmap. Each source alpha is
    /// copied to its position shifted by location plus the layer's two offset values, the buffer is
    /// optionally passed through zzn, and it is then tinted with the shadow colour. Returns null
    /// when there is nothing to draw, and CompositeImage then skips the shadow pass.
    /// </summary>
    private System.Tuple<int, int, tv> CreateShadow(System.Tuple<int, int, tv> bitmap, Point location)
    {
        var bgColor = this.CurrentLayer().__nbd9ba9c3cd48cda668543afe();
        // There is no shadow when its colour is fully transparent, or when both offsets and the
        // __n09916497de123a902ebb123e value are all zero.
        if (bgColor.A == 0 || this.CurrentLayer().__nb6e4ccd916fb324ff74d109c() == 0f && this.CurrentLayer().__n332f617ead8a254c0dfb3631() == 0f && this.CurrentLayer().__n09916497de123a902ebb123e() == 0f)
            return null;
        // The buffer covers the whole surface at four bytes per pixel, so CompositeImage can index
        // it by absolute surface coordinates.
        var blur = this.surface.Width;
        var newImg = new tv(new ByteBuffer3(new byte[this.surface.Width * 4 * this.surface.Height]));
        var result = System.Tuple.Create(blur, this.surface.Height, newImg);
        // Offsets larger than the surface size in either direction are rejected and produce no
        // shadow.
        if (this.CurrentLayer().__nb6e4ccd916fb324ff74d109c() > blur || this.CurrentLayer().__n332f617ead8a254c0dfb3631() > this.surface.Height)
            return null;
        var stride = bitmap.Item1 * 4;
        var stride2 = blur * 4;
        for (var x = 0; x < bitmap.Item1; x++)
        {
            // Destination column: an offset of 5, location.X of 10 and x of 3 give column 18.
            // Positions that fall off the surface are dropped by the check below.
            var sx = (int)this.CurrentLayer().__nb6e4ccd916fb324ff74d109c() + location.X + x;
            for (var y = 0; y < bitmap.Item2; y++)
            {
                var sy = (int)this.CurrentLayer().__n332f617ead8a254c0dfb3631() + location.Y + y;
                if (sx >= 0 && sy >= 0 && sx < this.surface.Width && sy < this.surface.Height)
                {
                    var ind = y * stride + x * 4;
                    var ind2 = sy * stride2 + sx * 4;
                    // Only alpha is copied; the colour bytes are filled in by the loop further
                    // down.
                    newImg[ind2 + 3] = bitmap.Item3[ind + 3];
                }
            }
        }
        // A positive __n09916497de123a902ebb123e value sends the buffer through zzn's grfc with a
        // quarter of that value, and the returned tuple replaces result.
        if (this.CurrentLayer().__n09916497de123a902ebb123e() > 0)
        {
            var bf = new zzn(result);
            result = bf.grfc((int)this.CurrentLayer().__n09916497de123a902ebb123e() / 4);
            newImg = result.Item3;
        }
        // Writes the shadow colour in B, G, R, A byte order and scales each alpha by the colour's
        // alpha. A copied alpha of 200 with a colour alpha of 128 gives 200 * 128 / 255 = 100.
        for (var i = 0; i < newImg.Length; i += 4)
        {
            newImg[i + 2] = this.CurrentLayer().__nbd9ba9c3cd48cda668543afe().R;
            newImg[i + 1] = this.CurrentLayer().__nbd9ba9c3cd48cda668543afe().G;
            newImg[i] = this.CurrentLayer().__nbd9ba9c3cd48cda668543afe().B;
            newImg[i + 3] = (byte)(newImg[i + 3] * this.CurrentLayer().__nbd9ba9c3cd48cda668543afe().A / 255F);
        }
        return result;
    }
    /// <summary>
    /// Moves the current point to the specified location.
    /// </summary>
    public void MoveTo(PointF point)
    {
        this.currentPath.apju(point.X, point.Y);
    }

    /// <summary>
    /// Appends a line from the current position to the specified location.
    /// </summary>
    public void LineTo(PointF point)
    {
        this.currentPath.apjv(point.X, point.Y);
    }

    /// <summary>
    /// Adds a rectangle to the current path.
    /// </summary>
    public void AddRectangle(RectangleF rect)
    {
        // Adds the shape through the path's DrawEllipse, using the rectangle's position and size.
        this.currentPath.DrawEllipse(rect.X, rect.Y, rect.Width, rect.Height);
    }

    /// <summary>
    /// Draws a cubic Bézier curve from the current position to the specified endPoint using the specified controlPoint1
    /// and controlPoint2 as control points.
    /// </summary>
    public void AddCurve(PointF controlPoint1, PointF controlPoint2, PointF endPoint)
    {
        // The path's current point is the start of the curve.
        this.currentPath.DrawBezier(controlPoint1.X, controlPoint1.Y, controlPoint2.X, controlPoint2.Y, endPoint.X, endPoint.Y);
    }

    internal Brush GetBrush(ITypedObject colour)
    {
        // Colours that implement ITransformTarget2 build their own brush; all other colours go
        // through GdiConverters.
        if (!(colour is ITransformTarget2 scOlour))
            return GdiConverters.ConvertToBrush(colour);

        return scOlour.CreateBrush();
    }

    private Pen CreatePen()
    {
        // The pen's brush comes from the layer's __n1fc509ff7a3f5f3ff2074699, the same value
        // InflateForStroke checks for null.
        using var brush = this.GetBrush(this.CurrentLayer().__n1fc509ff7a3f5f3ff2074699());
        // Both caps use the same layer value. DashOffset is divided by the width because GDI+
        // measures dash offsets and patterns in multiples of the pen width.
        var p = new Pen(brush)
        {
            Width = this.CurrentLayer().__nf4bd7805485f642ca141a667(),
            StartCap = GdiConverters.ConvertToLineCap(this.CurrentLayer().__n0b3311febf2f880dfe20e2a3()),
            EndCap = GdiConverters.ConvertToLineCap(this.CurrentLayer().__n0b3311febf2f880dfe20e2a3()),
            LineJoin = GdiConverters.ConvertToLineJoin(this.CurrentLayer().__nbfeb456aba82cc399269f0e0()),
            MiterLimit = this.CurrentLayer().__n8d311e1b68d9ac5d41d0799d(),
            DashOffset = this.CurrentLayer().__n06783567d4e2c2fe8a9121ce() / this.CurrentLayer().__nf4bd7805485f642ca141a667()
        };
        (brush as TextureBrush)?.Image.Dispose();
        // A non-empty dash array becomes a custom pattern scaled by the width, so dashes 6 and 3
        // at width 3 become 2 and 1. A null or empty array gives a solid line.
        if (this.CurrentLayer().__nfa237aa4633acc128605f78d() != null && this.CurrentLayer().__nfa237aa4633acc128605f78d().Length != 0)
        {
            var count = this.CurrentLayer().__nfa237aa4633acc128605f78d().Length;
            var newDash = new Single[count];
            for (var i = 0; i < count; i++)
                newDash[i] = this.CurrentLayer().__nfa237aa4633acc128605f78d()[i] / this.CurrentLayer().__nf4bd7805485f642ca141a667();
            p.DashPattern = newDash;
            p.DashStyle = DashStyle.Custom;
        }
        else
        {
            p.DashStyle = DashStyle.Solid;
        }
        return p;
    }

    /// <summary>
    /// Draws the outline of the current path.
    /// </summary>
    public void Reset()
    {
        // Strokes the current path with the pen from CreatePen, without filling it and without
        // clearing it.
        this.RenderPath(this.currentPath.apjy(), true, false);
    }

    /// <summary>
    /// Draws the outline of the specified path.
    /// </summary>
    public void Stroke(GraphicsPath path)
    {
        this.RenderPath(path, true, false);
    }

    /// <summary>
    /// Fills the rectangle defined by <paramref name="x"/>, <paramref name="y"/>, <paramref name="width"/> and
    /// <paramref name="height"/>.
    /// </summary>
    /// <param name="x">The x parameter of Rectangle.</param>
    /// <param name="y">The y parameter of Rectangle.</param>
    /// <param name="width">The width parameter of Rectangle.</param>
    /// <param name="height">The height parameter of Rectangle.</param>
    public void ClipRect(float x, float y, float width, float height)
    {
        // Swaps in a fresh path so the rectangle is not joined to the caller's path. The finally
        // block puts the original back even if drawing throws.
        var oldPath = this.currentPath;
        try
        {
            this.currentPath = (IPathSource)this.builder.__n46ce73405cce94e00d9358c9();
            var rect = this.NormalizeRectangle(x, y, width, height);
            this.AddRectangle(rect);
            // Fills the temporary path, using DrawMode.None as the fill rule.
            this.FillPath(DrawMode.None);
        }
        finally
        {
            this.currentPath = oldPath;
        }
    }

    /// <summary>
    /// Strokes the rectangle defined by <paramref name="x"/>, <paramref name="y"/>, <paramref name="width"/> and
    /// <paramref name="height"/>.
    /// </summary>
    /// <param name="x">The x parameter of Rectangle.</param>
    /// <param name="y">The y parameter of Rectangle.</param>
    /// <param name="width">The width parameter of Rectangle.</param>
    /// <param name="height">The height parameter of Rectangle.</param>
    public void StrokeRectangle(float x, float y, float width, float height)
    {
        var oldPath = this.currentPath;
        try
        {
            // Same temporary-path swap as ClipRect, so the caller's path is neither extended nor
            // stroked.
            this.currentPath = (IPathSource)this.builder.__n46ce73405cce94e00d9358c9();
            var rect = this.NormalizeRectangle(x, y, width, height);
            this.AddRectangle(rect);
            this.Reset();
        }
        finally
        {
            this.currentPath = oldPath;
        }
    }

    /// <summary>
    /// Ends the current path object. Applies the specified <paramref name="method"/>
    /// </summary>
    /// <param name="method">PathFillMethod</param>
    public void FillPath(DrawMode method)
    {
        // The fill rule is set on the path object itself, so it stays on the current path after
        // this call.
        var gpath = this.currentPath.apjy();
        gpath.FillMode = GdiConverters.ConvertToFillMode(method);
        this.RenderPath(gpath, false, true);
    }

    /// <summary>
    /// Fills the specified path.
    /// </summary>
    public void Fill(GraphicsPath path, DrawMode method)
    {
        path.FillMode = GdiConverters.ConvertToFillMode(method);
        this.RenderPath(path, false, true);
    }

    /// <summary>
    /// Intersects the path with the current clipping area using the specified <paramref name="method"/> of fill..
    /// </summary>
    /// <param name="method">PathFillMethod</param>
    public void DrawPath(DrawMode method)
    {
        var gpath = this.currentPath.apjy();
        gpath.FillMode = GdiConverters.ConvertToFillMode(method);
        using var region = new Region(gpath);
        // The clip is intersected, so repeated clips can only shrink it until a saved state is
        // restored.
        this.graphics.SetClip(region, CombineMode.Intersect);
    }

    /// <summary>
    /// Intersects the specified path with the current clipping area using the specified fill <paramref name="method"/>.
    /// </summary>
    /// <param name="path"><see cref="GraphicsPath"/> to fill out.</param>
    /// <param name="method"><see cref="DrawMode"/> method of fill.</param>
    internal void ClipToPath(GraphicsPath path, DrawMode method)
    {
        path.FillMode = GdiConverters.ConvertToFillMode(method);
        using var region = new Region(path);
        this.graphics.SetClip(region, CombineMode.Intersect);
    }

    /// <summary>
    /// Ends the current path object,  fills it and outlines it using the specified path filling mode.
    /// </summary>
    public void FillAndStroke(DrawMode method)
    {
        // Both flags are passed, so RenderPath fills the path first and then outlines it.
        var gpath = this.currentPath.apjy();
        gpath.FillMode = GdiConverters.ConvertToFillMode(method);
        this.RenderPath(gpath, true, true);
    }

    /// <summary>
    /// Measures the string.
    /// </summary>
    /// <param name="text">The text.</param>
    public float GetTextWidth(string text)
    {
        // The base width is the layer's font value measured at the layer's
        // __n9f38effce59a74136c93efcb.
        float width = ((ValueHolder2<IRenderSettings>)this.CurrentLayer().__nfdba9b1932336ea9e0d8addd()).GetValue().__n868738eb02486e32b2456d6c(text, this.CurrentLayer().__n9f38effce59a74136c93efcb());
        // Spacing is added only between characters: "abc" with spacing 2 adds 4, while empty or
        // one-character text adds nothing.
        if (!string.IsNullOrEmpty(text) && text.Length > 1)
        {
            width += this.CurrentLayer().__n97fc4f3a7432d2cb59adb46f() * (text.Length - 1);
        }
        return width;
    }

    /// <summary>
    /// Draws a string a the specified point in the specified font.
    /// </summary>
    public void FillText(string text, PointF location)
    {
        RenderText(text, location, false);
    }

    /// <summary>
    /// Draws a string at the specified point in the specified font contur.
    /// </summary>
    public void StrokeText(string text, PointF location)
    {
        RenderText(text, location, true);
    }

    /// <summary>
    /// Draws text one glyph at a time. Each non-space character's outline is built into its own
    /// path and moved to location plus the running advance. It is then stroked when m is true and
    /// filled otherwise.
    /// </summary>
    private void RenderText(string text, PointF location, bool m)
    {
        float adv = 0;
        var font = ((ValueHolder2<IRenderSettings>)CurrentState().__nfdba9b1932336ea9e0d8addd()).GetValue();
        // Glyph scale is the layer size divided by the font's Width, then divided again by 0.75.
        var scale = CurrentState().__n9f38effce59a74136c93efcb() / font.Width();
        scale /= 0.75f;
        var cMap = font.__n4ab8f9db7218f049cc3e4aef(false);
        // Spaces produce no outline but still move the advance forward below.
        foreach (var c in text)
        {
            if (!c.Equals(' '))
            {
                var cId = cMap.IndexOf(c);
                // A fresh GlyphOutlineTarget collects the outline of this glyph only.
                var g = new GlyphOutlineTarget(new abrh());
                cMap.__nc8feed64f0bb31f515d08809()[cId].Apply(g, scale);
                var gp = g.GetPath();
                // Translates the glyph outline to its place on the line.
                gp.__n892fece9082bb4022bf7ac5d(new TransformMatrix3(1, 0, 0, 1, location.X + adv, location.Y));
                if (m)
                    this.Reset(gp);
                else
                    this.FillPath(gp, gp.GetBrush());
            }
            // Each character advances by its measured width divided by 0.75, plus the same spacing
            // value that GetTextWidth uses.
            adv += font.__n868738eb02486e32b2456d6c(c.ToString(), this.CurrentState().__n9f38effce59a74136c93efcb()) / 0.75f;
            adv += this.CurrentState().__n97fc4f3a7432d2cb59adb46f();
        }
    }

    /// <summary>
    /// Checks every pixel with GetPixel and stops at the first one that differs from the top-left
    /// pixel. DrawImage calls it only for images enlarged more than tenfold.
    /// </summary>
    private bool IsUniformColor(Bitmap bitmap, out Color uniformColor)
    {
        uniformColor = bitmap.GetPixel(0, 0);
        for (var x = 0; x < bitmap.Width; x++)
        {
            for (var y = 0; y < bitmap.Height; y++)
            {
                if (!uniformColor.Equals(bitmap.GetPixel(x, y)))
                {
                    return false;
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Draws an image within specified loc.
    /// </summary>
    public void DrawImage(byte[] imgBytes, CodecKind rect, RectangleF loc)
    {
        // The stream stays open for the whole lifetime of the image, as Image.FromStream requires.
        using var imgStream = new MemoryStream(imgBytes);
        using var img = System.Drawing.Image.FromStream(imgStream);
        var pixUnit = System.Drawing.GraphicsUnit.Pixel;
        var bounds = img.GetBounds(ref pixUnit);
        var srcRect = bounds;
        if (this.RequiresCompositing())
        {
            // The three points are the upper-left, upper-right and lower-left corners that GDI+
            // maps the source rectangle onto.
            var dstPoints = new[]
            {
                new PointF(0, 0), new PointF(loc.Width, 0),
                new PointF(0, loc.Height)
            };
            // The image is scaled into a temporary bitmap of the destination size and then blended
            // at loc through CompositeBitmap, so the layer's compositing settings apply.
            using var bitmap = new Bitmap((int)loc.Width, (int)loc.Height);
            using var gr0 = Graphics.FromImage(bitmap);
            gr0.PageUnit = GraphicsUnit.Pixel;
            gr0.PageScale = 1;
            // When the layer's __n505fd313ea8fe04092f55f49 flag is false, scaling uses nearest
            // neighbour instead of the surface's interpolation mode.
            gr0.InterpolationMode = this.CurrentLayer().__n505fd313ea8fe04092f55f49() ? this.graphics.InterpolationMode : InterpolationMode.NearestNeighbor;
            // Above tenfold enlargement, a single-colour bitmap is painted as a solid rectangle
            // instead of being resampled. For example, a 2 by 2 image drawn into 40 by 40 has a
            // ratio of 20.
            if (loc.Width / img.Width > 10 || loc.Height / img.Height > 10)
            {
                Color c;
                if (img is Bitmap source && this.IsUniformColor(source, out c))
                {
                    using var br = new SolidBrush(c);
                    gr0.FillRectangle(br, 0, 0, loc.Width, loc.Height);
                }
                else
                {
                    gr0.DrawImage(img, dstPoints, srcRect, pixUnit);
                }
            }
            else
            {
                gr0.DrawImage(img, dstPoints, srcRect, pixUnit);
            }

            // The location is truncated to whole pixels.
            this.CompositeBitmap(bitmap, new Point((int)loc.X, (int)loc.Y));
        }
        else
        {
            var destPoints = new[]
            {
                new PointF(loc.X, loc.Y), new PointF(loc.X + loc.Width, loc.Y),
                new PointF(loc.X, loc.Y + loc.Height)
            };
            if (loc.Width / img.Width > 10 || loc.Height / img.Height > 10)
            {
                Color c;
                if (img is Bitmap source && this.IsUniformColor(source, out c))
                {
                    using var br = new SolidBrush(c);
                    this.graphics.FillRectangle(br, loc);
                    // The solid fill takes the place of the image draw entirely.
                    return;
                }
            }

            // The surface's interpolation mode is changed only for this draw and is set back
            // afterwards.
            var ip = this.graphics.InterpolationMode;
            this.graphics.InterpolationMode = this.CurrentLayer().__n505fd313ea8fe04092f55f49() ? ip : InterpolationMode.NearestNeighbor;
            this.graphics.DrawImage(img, destPoints, srcRect, pixUnit);
            this.graphics.InterpolationMode = ip;
        }
    }

    ///<inheritdoc/>
    public IStyleSettings CurrentState()
    {
        return this.CurrentLayer();
    }
    public void Dispose()
    {
        // The Graphics is released before the bitmap it draws on. Fields are set to null, so a
        // second Dispose does nothing.
        if (this.graphics != null)
        {
            this.graphics.Dispose();
            this.graphics = null;
        }

        if (this.surface != null)
        {
            this.surface.Dispose();
            this.surface = null;
        }
    }

    /// <summary>
    /// Grows a shape's bounds by how far its stroke can reach outside the path: half the line width
    /// on each side. With a Miter join this is multiplied by the miter limit, or by the square root
    /// of two when the limit is below that and caps are Square. Width 4 with miter limit 10 gives
    /// 20 on each side. Bounds are left unchanged when the layer has no stroke value or a zero
    /// width.
    /// </summary>
    private RectangleF InflateForStroke(RectangleF rect)
    {
        if (this.CurrentLayer().__n1fc509ff7a3f5f3ff2074699() == null || this.CurrentLayer().__nf4bd7805485f642ca141a667().Equals(0))
            return rect;
        var extend = this.CurrentLayer().__nf4bd7805485f642ca141a667() / 2;
        if (this.CurrentLayer().__nbfeb456aba82cc399269f0e0() == kkd.Miter)
        {
            var ml = this.CurrentLayer().__n8d311e1b68d9ac5d41d0799d();
            if (ml < Math.Sqrt(2) && this.CurrentLayer().__n0b3311febf2f880dfe20e2a3() == LineCapType.Square)
                extend *= (float)Math.Sqrt(2);
            else
                extend *= ml;
        }

        rect.Inflate(extend, extend);
        return rect;
    }

    /// <summary>
    /// Maps the four corners through the layer's matrix and returns their axis-aligned box. A 10 by
    /// 20 rectangle under a 90 degree rotation becomes 20 by 10. A null matrix leaves rect as it
    /// is.
    /// </summary>
    private RectangleF TransformBounds(RectangleF rect)
    {
        if (this.CurrentLayer().__n61539af336ddbed0f184c026() == null)
            return rect;
        var clipY = this.CurrentLayer().__n61539af336ddbed0f184c026();
        var t = new[]
        {
            new PointF(rect.Left, rect.Top),
            new PointF(rect.Right, rect.Top),
            new PointF(rect.Right, rect.Bottom),
            new PointF(rect.Left, rect.Bottom)
        };
        clipY.TransformPoints(t);
        var minX = Math.Min(Math.Min(t[0].X, t[1].X), Math.Min(t[2].X, t[3].X));
        var minY = Math.Min(Math.Min(t[0].Y, t[1].Y), Math.Min(t[2].Y, t[3].Y));
        var maxX = Math.Max(Math.Max(t[0].X, t[1].X), Math.Max(t[2].X, t[3].X));
        var maxY = Math.Max(Math.Max(t[0].Y, t[1].Y), Math.Max(t[2].Y, t[3].Y));
        var result = new RectangleF(minX, minY, maxX - minX, maxY - minY);

        return result;
    }

    /// <summary>
    /// Direct GDI+ drawing is used only when the layer value passed as opacity is exactly 1, the
    /// qey mode is Norm, and no visible shadow is set. A visible shadow needs a non-zero colour
    /// alpha plus at least one non-zero offset or blur value.
    /// </summary>
    private bool RequiresCompositing()
    {
        if (this.CurrentLayer().__nc64ee663f57ba44e605f91a4() != 1 ||
        (this.CurrentLayer().__n0a93de9f52949572bd719d64() != qey.Norm) ||
        (this.CurrentLayer().__nbd9ba9c3cd48cda668543afe().A != 0 &&
        (this.CurrentLayer().__nb6e4ccd916fb324ff74d109c() != 0 ||
        this.CurrentLayer().__n332f617ead8a254c0dfb3631() != 0 ||
        this.CurrentLayer().__n09916497de123a902ebb123e() != 0)))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Fills and/or strokes path, either directly or by rendering into a bitmap just large enough
    /// for the stroke-inflated, transformed bounds and blending that bitmap into the surface.
    /// </summary>
    private void RenderPath(GraphicsPath path, bool stroke, bool fill)
    {
        if (this.RequiresCompositing())
        {
            var rect = this.TransformBounds(this.InflateForStroke(path.GetBounds()));
            // Adds a one-pixel margin on every side beyond the stroke extent.
            rect.Inflate(1F, 1F);

            // Position is floored and size is ceilinged, so X 10.4 becomes 10 and a width of 20.3
            // becomes 21.
            var bounds = new Rectangle((int)Math.Floor(rect.X), (int)Math.Floor(rect.Y), (int)Math.Ceiling(rect.Width), (int)Math.Ceiling(rect.Height));
            using var bmp = this.RenderPathToBitmap(path, stroke, fill, bounds);
            this.CompositeBitmap(bmp, bounds.Location);
        }
        else
        {
            if (fill)
            {
                // The fill is drawn before the stroke, so the outline is painted over the fill.
                using (var br = this.GetBrush(this.CurrentLayer().__n641d6cf63873d19d92bf0796()))
                {
                    this.graphics.FillPath(br, path);
                    (br as TextureBrush)?.Image.Dispose();
                }
            }
            if (stroke)
            {
                using (var pn = this.CreatePen())
                {
                    this.graphics.DrawPath(pn, path);
                    if (pn.Brush != null)
                    {
                        using (pn.Brush)
                        {
                            (pn.Brush as TextureBrush)?.Image.Dispose();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Blends a tuple image (width, height, bytes in R, G, B, A order) into surface at loc through
    /// shDeleg, limited to the current clip and to the surface. Pixels are read from and written
    /// back to a locked copy of the surface, so UnlockBits must run after the final copy. When
    /// useBlur is set, the result of CreateShadow is blended under the image first.
    /// </summary>
    internal void CompositeImage(System.Tuple<int, int, tv> bitmap, Point loc, MatrixTransformBase shDeleg, Single Opacity, bool useBlur)
    {
        var blur = useBlur ? this.CreateShadow(bitmap, loc) : null;
        var bwidth = bitmap.Item1;
        var bheight = bitmap.Item2;
        // Graphics.Clip returns a new Region in world coordinates. Transforming it by the current
        // matrix puts it in surface pixels for the per-pixel test.
        using var clip = this.graphics.Clip;
        clip.Transform(this.graphics.Transform);

        var inf = clip.IsInfinite(this.graphics);
        // An infinite clip stands for the whole surface; in either case the area is then cut to
        // the surface bounds.
        var pRect = inf ? new Rectangle(0, 0, this.surface.Width, this.surface.Height) : Rectangle.Round(clip.GetBounds(this.graphics));
        pRect.Intersect(new Rectangle(0, 0, this.surface.Width, this.surface.Height));
        var bRect = new Rectangle(loc.X, loc.Y, bwidth, bheight);
        // Nothing is written when the clip area is empty or misses the image rectangle.
        if (pRect.IsEmpty || !clip.GetBounds(this.graphics).IntersectsWith(bRect))
            return;
        var data = this.surface.LockBits(pRect, ImageLockMode.ReadWrite, this.surface.PixelFormat);
        var destBytes = new byte[data.Stride * pRect.Height];
        var scp = 1F / 255;
        Marshal.Copy(data.Scan0, destBytes, 0, destBytes.Length);
        var srcBytes = bitmap.Item3;
        // x and y are surface coordinates; sx and sy are the matching offsets inside the locked
        // area.
        for (int x = pRect.Left, sx = 0; x < pRect.Right; ++x, ++sx)
        {
            for (int y = pRect.Top, sy = 0; y < pRect.Bottom; ++y, ++sy)
            {
                // Pixels outside a finite clip are left untouched.
                if (!inf && !clip.IsVisible(x, y))
                    continue;
                float r0, g0, b0, al0;
                // Inside the image, source bytes are read as R, G, B, A and scaled to 0..1, and
                // alpha is also multiplied by Opacity, so alpha 128 at Opacity 0.5 gives about
                // 0.25. Outside the image the source counts as fully transparent, but the pixel is
                // still blended.
                if (x >= bRect.Left && x < bRect.Right && y >= bRect.Top && y < bRect.Bottom)
                {
                    var index = (y - bRect.Top) * bitmap.Item1 * 4 + (x - bRect.Left) * 4;
                    al0 = srcBytes[index + 3] * scp * Opacity;
                    b0 = srcBytes[index + 2] * scp;
                    g0 = srcBytes[index + 1] * scp;
                    r0 = srcBytes[index] * scp;
                }
                else
                {
                    r0 = g0 = b0 = al0 = 0f;
                }
                // Reads the destination at four bytes per pixel in B, G, R, A memory order, the
                // layout of the 32-bit ARGB surface that CreateSurface makes.
                var destInd = sy * data.Stride + sx * 4;
                var ld = destBytes[destInd + 3] * scp;
                var r1 = destBytes[destInd + 2] * scp;
                var g1 = destBytes[destInd + 1] * scp;
                var b1 = destBytes[destInd] * scp;

                if (blur != null)
                {
                    // The shadow buffer is surface-sized, so it is indexed by absolute x and y.
                    // Its blended result becomes the destination for the main blend.
                    var bind = y * blur.Item1 * 4 + x * 4;
                    shDeleg.__n7102807eefa71fabad004834(blur.Item3[bind + 2] * scp, blur.Item3[bind + 1] * scp, blur.Item3[bind] * scp,
                   blur.Item3[bind + 3] * scp * Opacity, r1, g1, b1, ld, out var cid, out var cir, out var cib, out var cia);
                    ld = cia;
                    r1 = cid;
                    g1 = cir;
                    b1 = cib;
                }

                shDeleg.__n7102807eefa71fabad004834(r0, g0, b0, al0, r1, g1, b1, ld, out var cd, out var cr, out var cb, out var ca);
                // Colour results are divided by the resulting alpha before they are stored. For
                // example, 0.25 with alpha 0.5 becomes 0.5 and is written as 127.
                cd /= ca;
                cb /= ca;
                cr /= ca;

                // Values are clamped to 0..1 and truncated to bytes; cd, cr and cb go into the
                // red, green and blue slots.
                destBytes[destInd + 3] = (byte)(ca < 0 ? 0 : ca > 1 ? 255 : ca * 255);
                destBytes[destInd + 2] = (byte)(cd < 0 ? 0 : cd > 1 ? 255 : cd * 255);
                destBytes[destInd + 1] = (byte)(cr < 0 ? 0 : cr > 1 ? 255 : cr * 255);
                destBytes[destInd] = (byte)(cb < 0 ? 0 : cb > 1 ? 255 : cb * 255);
            }
        }
        // Copies the blended bytes back before unlocking, which commits them to the bitmap.
        Marshal.Copy(destBytes, 0, data.Scan0, destBytes.Length);
        this.surface.UnlockBits(data);
    }

    private void CompositeBitmap(Bitmap bitmap, Point loc)
    {
        // Converts the bitmap to the tuple layout and blends it with the top layer's ayyw object
        // and opacity value, with the shadow pass turned on.
        this.CompositeImage(this.ReadPixels(bitmap, null), loc, this.CurrentLayer().ayyw(), this.CurrentLayer().__nc64ee663f57ba44e605f91a4(), true);
    }

    /// <summary>
    /// Gets the bounds of the current path.
    /// </summary>
    /// <returns>A <see cref="System.Drawing.RectangleF"/> that represents the bounding rectangle for this path.</returns>
    public RectangleF GetClipBounds()
    {
        // Returns the current path's bounds grown for the stroke and mapped through the layer
        // matrix. This is the same box RenderPath uses before it adds its one-pixel margin.
        var path = this.currentPath.apjy();
        var rect = this.InflateForStroke(path.GetBounds());
        rect = this.TransformBounds(rect);
        return rect;
    }

    /// <summary>
    /// Flips negative sizes so the rectangle covers the same area: x 10 with width -4 becomes x 6
    /// with width 4.
    /// </summary>
    private RectangleF NormalizeRectangle(float x, float y, float width, float height)

    {
        if 
        (width < 0)
        {
            x = x + width;
            width = Math.Abs(width);
        }
        if (height < 0)
        {
            y = y + height;
            height = Math.Abs(height);
        }
        return new RectangleF(x, y, width, height);
    }

    /// <summary>
    /// new Bitmap(width, height) creates a 32-bit ARGB image. Its Graphics draws in pixels at scale
    /// 1, with anti-aliasing and high-quality compositing and pixel offsets.
    /// </summary>
    private void CreateSurface(Rectangle rect, out Bitmap bitmap, out Graphics gr)
    {
        bitmap = new Bitmap(rect.Width, rect.Height);
        gr = Graphics.FromImage(bitmap);
        gr.PageUnit = GraphicsUnit.Pixel;
        gr.PageScale = 1;
        gr.SmoothingMode = SmoothingMode.AntiAlias;
        gr.CompositingQuality = CompositingQuality.HighQuality;
        gr.PixelOffsetMode = PixelOffsetMode.HighQuality;
    }

    /// <summary>
    /// Draws path into a new bitmap the size of bounds, so CompositeBitmap can blend it back at
    /// bounds.Location.
    /// </summary>
    private Bitmap RenderPathToBitmap(GraphicsPath path, bool stroke, bool fill, Rectangle bounds)
    {
        this.CreateSurface(bounds, out var bmp, out var graph);

        IMatrix transform;
        if (this.CurrentLayer().__n61539af336ddbed0f184c026() != null)
            transform = this.CurrentLayer().__n61539af336ddbed0f184c026().Clone();
        else
            transform = new TransformMatrix3();

        // Combines a translation by the negative bounds origin with the transform in Prepend
        // order, moving the drawing into the smaller bitmap.
        transform.Multiply(new TransformMatrix3(1, 0, 0, 1, -bounds.X, -bounds.Y), MatrixOrder2.Prepend);
        graph.Transform = GdiConverters.ConvertToMatrix(transform);

        if (fill)
        {
            using (var br = this.GetBrush(this.CurrentLayer().__n641d6cf63873d19d92bf0796()))
            {
                graph.FillPath(br, path);
                (br as TextureBrush)?.Image.Dispose();
            }
        }
        if (stroke)
        {
            using (var pn = this.CreatePen())
            {
                graph.DrawPath(pn, path);
                if (pn.Brush != null)
                {
                    using (pn.Brush)
                    {
                        (pn.Brush as TextureBrush)?.Image.Dispose();
                    }
                }
            }
        }
        // Only the Graphics is disposed here; the returned bitmap belongs to the caller.
        graph.Dispose();
        return bmp;
    }

    /// <inheritdoc cref="DrawRectangle(double, double, double, double, double, bool)"/>
    public void DrawRectangle(double x, double y, double radius, double startAngle, double endAngle) =>
        DrawRectangle(x, y, radius, startAngle, endAngle, false);

    /// <inheritdoc cref="DrawCurve(double, double, double, double, double, double, double, bool)"/>
    public void DrawCurve(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle)
        => DrawCurve(x, y, radiusX, radiusY, rotation, startAngle, endAngle, false);

    /// <inheritdoc cref="AddCurve(PointF,  PointF,  PointF)"/>
    public void DrawArc(double x, double y, double x1, double y1, double x2, double y2)
        => this.AddCurve(new PointF((float)x, (float)y), new PointF((float)x1, (float)y1), new PointF((float)x2, (float)y2));

    /// <summary>
    /// Copies the pixels of b into a tuple of width, height and a tightly packed buffer with red
    /// and blue swapped: a pure red pixel stored as B 0, G 0, R 255, A 255 comes out as 255, 0, 0,
    /// 255. A null r means the whole bitmap. A rectangle that starts past the right or bottom edge
    /// gives an empty 0 by 0 result, and one that reaches beyond the edges is cut at them.
    /// </summary>
    public System.Tuple<int, int, tv> ReadPixels(Bitmap b, Rectangle? r)
    {
        var rect = r.GetValueOrDefault();
        if (!r.HasValue)
            r = new Rectangle(0, 0, b.Width, b.Height);
        else if (rect.Left >= b.Width || rect.Top >= b.Height)
            return System.Tuple.Create(0, 0, new tv(new ByteBuffer3(new byte[0])));
        if (rect.Right > b.Width || rect.Bottom > b.Height)
            r = new Rectangle(rect.Left, rect.Top, b.Width - rect.Left, b.Height - rect.Top);
        var data = b.LockBits((Rectangle)r, ImageLockMode.ReadWrite, b.PixelFormat);
        var w = (uint)data.Width;
        var h = (uint)data.Height;
        var bytes = data.Stride * (int)h;
        var srcBytes = new byte[bytes];
        // Output rows are exactly width * 4 bytes, while source rows follow the locked data's
        // Stride, which may include padding.
        var stride = (int)w * 4;
        var destBytes = new Byte[stride * (int)h];
        Marshal.Copy(data.Scan0, srcBytes, 0, bytes);
        // The bits are unlocked right after copying; the byte swap then works on the managed copy.
        b.UnlockBits(data);

        for (int i = 0; i < r.Value.Width; i++)
        {
            for (int j = 0; j < r.Value.Height; j++)
            {
                destBytes[i * 4 + j * stride] = srcBytes[i * 4 + j * data.Stride + 2];
                destBytes[i * 4 + j * stride + 1] = srcBytes[i * 4 + j * data.Stride + 1];
                destBytes[i * 4 + j * stride + 2] = srcBytes[i * 4 + j * data.Stride];
                destBytes[i * 4 + j * stride + 3] = srcBytes[i * 4 + j * data.Stride + 3];
            }
        }

        return System.Tuple.Create((int)w, (int)h, new tv(new ByteBuffer3(destBytes)));
    }

    /// <inheritdoc/>
    public System.Tuple<int, int, tv> MeasureText(float x, float y, float w, float h) =>
        this.ReadPixels(this.surface, new Rectangle((int)x, (int)y, (int)w, (int)h));

    /// <inheritdoc/>
    public void DrawText(System.Tuple<int, int, tv> bitmapData, int x, int y) =>
        this.CompositeImage(bitmapData, new Point(x, y), new AlphaBlender(), 1, false);

    /// <summary>
    /// Adds a cubic curve from the current point to (x2, y2). rcz.ejyv receives the current point
    /// and both given points, and its first two results become the control points.
    /// </summary>
    public void DrawEllipse(double x1, double y1, double x2, double y2)
    {
        PointF currentPoint = GetCurrentPoint();
        PointF p1 = new PointF((float)x1, (float)y1);
        PointF p2 = new PointF((float)x2, (float)y2);
        PointF[] points = rcz.ejyv(currentPoint, p1, p2);
        AddCurve(points[0], points[1], p2);
    }

    ///<inheritdoc/>
    public void FillPath(IDrawingContext3 path, DrawMode type) =>
        Fill(GdiConverters.ConvertToGraphicsPath(path), type);

    ///<inheritdoc/>
    public void Reset(IDrawingContext3 path) => Stroke(GdiConverters.ConvertToGraphicsPath(path));

    ///<inheritdoc/>
    public void DrawPath(IDrawingContext3 path, DrawMode method) =>
        ClipToPath(GdiConverters.ConvertToGraphicsPath(path), method);

    ///<inheritdoc/>
    public bool HitTest(IDrawingContext3 path, float x, float y, DrawMode method) =>
        HitTest((GraphicsPath)GdiConverters.ConvertToGraphicsPath(path).Clone(), x, y, method);

    ///<inheritdoc/>
    public bool IsOutlineVisible(IDrawingContext3 path, float x, float y) =>
        IsOutlineVisible(GdiConverters.ConvertToGraphicsPath(path), x, y);

    ///<inheritdoc/>
    public void Restore() => this.RestoreState2();

    /// <summary>
    /// Calls SaveState2, which pushes both the GDI+ state and a new layer.
    /// </summary>
    public void ResetTransform() => this.SaveState2();
    ///<inheritdoc/>
    public void FillEllipse(float x, float y, float width, float height) =>
        AddRectangle(new RectangleF(x, y, width, height));

    /// <inheritdoc cref="MoveTo(PointF)"/>
    public void MoveTo(double x, double y) => MoveTo(new PointF((float)x, (float)y));

    /// <inheritdoc cref="LineTo(PointF)"/>
    public void LineTo(double x, double y) => LineTo(new PointF((float)x, (float)y));

    /// <inheritdoc cref="FillText(string, PointF)"/>
    public void FillText(string text, float x, float y) => FillText(text, new PointF(x, y));

    /// <inheritdoc cref="StrokeText(string, PointF)"/>
    public void StrokeText(string text, float x, float y) => StrokeText(text, new PointF(x, y));

    /// <summary>
    /// Receives glyph outline commands and forwards each one into a path object created from the
    /// given builder. RenderText reads the finished path through GetPath.
    /// </summary>
    private sealed class GlyphOutlineTarget : IStyleTarget
    {
        private IDrawingContext3 path;

        public GlyphOutlineTarget(IIdentifiable gpBuilder)
        {
            this.SetPath(gpBuilder.__n46ce73405cce94e00d9358c9());
        }

        public IDrawingContext3 GetPath()
        {
            return this.path;
        }

        private void SetPath(IDrawingContext3 gp)
        {
            this.path = gp;
        }

        public void Flush()
        {
            this.GetPath().Flush();
        }

        public void MoveTo(PointF p0)
        {
            this.GetPath().__n7cbac6873ccd8182fdc1d518(p0.X, p0.Y);
        }

        public void LineTo(PointF p0)
        {
            this.GetPath().__nb9409b8eae193b565a9783a1(p0.X, p0.Y);
        }

        public void QuadraticCurveTo(PointF p0, PointF p1)
        {
            // Forwards the control point and the end point to the path's DrawRect.
            this.GetPath().DrawRect(p0.X, p0.Y, p1.X, p1.Y);
        }

        public void CubicCurveTo(PointF p0, PointF p1, PointF p2)
        {
            this.GetPath().DrawBezier(p0.X, p0.Y, p1.X, p1.Y, p2.X, p2.Y);
        }
    }
}
