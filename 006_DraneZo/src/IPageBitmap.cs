/*
 * Renders page content into GDI+, either onto a 32bpp ARGB bitmap it creates when the source is a
 * BitmapTarget or onto the Graphics of a GraphicsContext source. Strokes, fills, images and text
 * each convert page coordinates to device coordinates through flipMatrix, which mirrors the Y axis
 * and is shifted by the page height. Each GDI+ call is wrapped in a LayerCompositor
 * BeginRegion/EndRegion pair so the result is blended with the state's blend mode, alpha and CMYK
 * placement. Transparency groups become LayerSource objects held in layerSources between the begin
 * and end callbacks. ApplyRenderingOptions must run before DrawGlyphPaths or Context are used,
 * because it creates the glyph and render caches. GetDisplaySurface builds a white-backed copy of
 * the finished bitmap once and caches it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;

internal sealed class IPageBitmap : GraphicsRendererBase2, IContextHolder
{
    /// <summary>
    /// Dots per inch in X and Y, taken from the Resolution option; the constructor stores 72×72 on
    /// the host first when no resolution is attached.
    /// </summary>
    private FloatPoint resolution;
    /// <summary>
    /// Copy of the state's transform at construction, taken before the matrix stack is replaced.
    /// </summary>
    internal readonly IMatrixTransform initialTransform;
    /// <summary>
    /// Mirrors Y (scale -1). The constructor then translates it by the negative page height, so
    /// page points with Y growing upward land inside the bitmap, whose rows grow downward. Paths
    /// are pushed through it after the current transform.
    /// </summary>
    internal readonly IMatrixTransform flipMatrix = BoundsFactory.CreateMatrix(1.0F, 0.0F, 0.0F, -1.0F, 0.0F, 0.0F, BoundsOptions.None);
    internal readonly IMatrixTransform unusedFlipMatrix = BoundsFactory.CreateMatrix(1.0F, 0.0F, 0.0F, -1.0F, 0.0F, 0.0F, BoundsOptions.None);
    /// <summary>
    /// Built lazily by GetDisplaySurface and then returned on every later call; drawing done after
    /// the first call is not reflected in it.
    /// </summary>
    private IDisplaySurface displaySurface;
    /// <summary>
    /// Lock object for the double-checked creation of displaySurface.
    /// </summary>
    private object syncRoot = new object();
    /// <summary>
    /// Set to true in the constructor only when the JallaRioraw option is attached to the source.
    /// </summary>
    private bool jallaRioraw;
    /// <summary>
    /// Image and text switches read here: HighQualityInterpolation, SharpRectangles and
    /// UseSystemFonts. When the option is absent, every flag is false and both numbers are 0.
    /// </summary>
    private ImageRenderOptions imageOptions;
    /// <summary>
    /// These static defaults are copied onto every Graphics this class creates. Because they are
    /// static, changing one affects every instance created afterwards.
    /// </summary>
    internal static SmoothingMode smoothingMode = SmoothingMode.HighQuality;
    internal static TextRenderingHint textRenderingHint = TextRenderingHint.AntiAliasGridFit;
    internal static CompositingMode compositingMode = CompositingMode.SourceOver;
    internal static InterpolationMode interpolationMode = InterpolationMode.Bilinear;
    internal static PixelOffsetMode pixelOffsetMode = PixelOffsetMode.Default;
    internal static CompositingQuality compositingQuality = CompositingQuality.Default;
    /// <summary>
    /// Owns the base bitmap and graphics. Drawing goes through GetGraphicsFor(blend mode) between
    /// BeginRegion and EndRegion so the compositor can blend the region into the page.
    /// </summary>
    private LayerCompositor compositor;
    /// <summary>
    /// Group-to-layer map filled by GetLayerSource; entries live only until ReleaseLayerSource
    /// removes them.
    /// </summary>
    private readonly Dictionary<INullableFlags, LayerCompositor.LayerSource> layerSources;
    /// <summary>
    /// Pixel format of the bitmap built by GetDisplaySurface. The drawing bitmap is always 32bpp
    /// ARGB; only a BitmapTarget's PixelFormat option changes this value.
    /// </summary>
    private PixelFormat pixelFormat = PixelFormat.Format32bppArgb;
    private IOptionHost optionHost;
    /// <summary>
    /// Two-level cache: an outer entry per font (capacity MaxFontsCacheSize), and inside it glyph
    /// metrics per glyph (capacity MaxSymbolsCacheSize). Null until ApplyRenderingOptions runs.
    /// </summary>
    private MinimumCountRule<IFontDescriptor, MinimumCountRule<Glyph, GlyphMetrics>> glyphCache;
    /// <summary>
    /// Shared GDI+ font cache supplied through the FontCache option. When it is null,
    /// DrawTextWithSystemFont creates and disposes a font per text run.
    /// </summary>
    private readonly Dictionaries.FontCache<string, System.Drawing.Font> fontCache;
    /// <summary>Rendering options.</summary>
    private DraneZo.RenderingOptions renderingOptions;
    /// <summary>Cached data.</summary>
    private RenderCacheSet renderCache;

    public IPageBitmap(IBindingSource source, IMatrixTransform matrix)
        : base(BoundsOptions.None, source, matrix)
    {
        // The source must implement IOptionHost; the cast throws for any other type.
        optionHost = (IOptionHost)(object)source;
        System.Drawing.Bitmap bitmap = null;
        System.Drawing.Graphics graphics = null;
        // Writing the default back to the host guarantees that the read of the Resolution option
        // further down always finds a value.
        if (!optionHost.IsAttached(OptionKey.Resolution))
        {
            optionHost.SetOption(OptionKey.Resolution, new ResolutionOption(new FloatPoint(72f, 72f)));
        }
        if (optionHost.IsAttached(OptionKey.JallaRioraw))
        {
            jallaRioraw = true;
        }
        if (optionHost.IsAttached(OptionKey.ImageOptions))
        {
            imageOptions = (ImageRenderOptions)(object)optionHost.GetOption(OptionKey.ImageOptions);
        }
        else
        {
            // Defaults used when no ImageOptions option is attached: every flag false and both
            // numeric values 0.
            imageOptions = new ImageRenderOptions(false, false, 0f, 0f, false, false);
        }
        if (optionHost.IsAttached(OptionKey.FontCache))
        {
            fontCache = ((FontCacheOption)(object)optionHost.GetOption(OptionKey.FontCache)).Cache;
        }
        this.resolution = ((ResolutionOption)(object)optionHost.GetOption(OptionKey.Resolution)).Value;
        // Fill and stroke start as opaque black RGB.
        this.GetState().SetFillColor(new RgbColor((byte)0, (byte)0, (byte)0));
        this.GetState().SetStrokeColor(new RgbColor((byte)0, (byte)0, (byte)0));
        BitmapTarget target;
        // Only two kinds of source get graphics. A BitmapTarget gets a new bitmap, and a
        // GraphicsContext lends its surface. Any other source leaves both bitmap and graphics
        // null.
        if ((target = (object)source as BitmapTarget) != null)
        {
            // The drawing bitmap is always 32bpp ARGB whatever PixelFormat option is attached;
            // that option is only remembered for GetDisplaySurface.
            bitmap = BitmapFactory.CreateBitmap(this.GetWidth(), this.GetHeight(), PixelFormat.Format32bppArgb);
            if (target.IsAttached(OptionKey.PixelFormat))
            {
                pixelFormat = ((PixelFormatSource)(object)target.GetOption(OptionKey.PixelFormat)).GetPixelFormat();
            }
            // Giving the bitmap the page resolution lets GDI+ size text and images drawn by point
            // size consistently with the page.
            bitmap.SetResolution(this.resolution.X, this.resolution.Y);
            graphics = System.Drawing.Graphics.FromImage(bitmap);
            // Cleared to alpha 0 so unpainted pixels stay transparent. The white background is
            // added only when GetDisplaySurface copies the bitmap.
            graphics.Clear(Color.FromArgb(0, 255, 255, 255));
            graphics.SmoothingMode = smoothingMode;
            graphics.InterpolationMode = imageOptions.HighQualityInterpolation ? InterpolationMode.HighQualityBicubic : interpolationMode;
            graphics.CompositingQuality = compositingQuality;
            graphics.CompositingMode = compositingMode;
            graphics.TextRenderingHint = textRenderingHint;
            graphics.PixelOffsetMode = pixelOffsetMode;
            // Width and height are read back from the real bitmap so flipMatrix below uses the
            // actual pixel height.
            this.SetHeight(bitmap.Height);
            this.SetWidth(bitmap.Width);
        }
        else
        {
            GraphicsContext context;
            if ((context = (object)source as GraphicsContext) != null)
            {
                graphics = context.GetSurface();
            }
        }
        // The compositor may receive a null bitmap. This happens for a GraphicsContext source,
        // which only supplies graphics.
        this.compositor = new LayerCompositor(bitmap, graphics);
        this.layerSources = new Dictionary<INullableFlags, LayerCompositor.LayerSource>();
        if (bitmap == null)
        {
            // Without a bitmap of its own, the compositor starts with every suspend flag set.
            // DrawImage5 saves and restores these flags around each image.
            this.compositor.SetSuspendFlags(LayerCompositor.SuspendFlags.All);
        }
        this.initialTransform = this.GetState().GetTransform().Clone();
        this.SetMatrixStack(new Stack<IMatrixTransform>());
        // Must follow SetHeight. The translation uses the current height, so moving it earlier
        // would offset every drawing by the wrong amount.
        this.flipMatrix.Translate(0f, -this.GetHeight());
    }

    public FloatPoint GetResolution()
    {
        return this.resolution;
    }

    protected void SetResolution(FloatPoint value)
    {
        this.resolution = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override IBindingSource GetSource()
    {
        // Returns the same object that was passed as the constructor's source, typed as the option
        // host.
        return this.optionHost;
    }

    public System.Drawing.Graphics GetGraphics()
    {
        // Returns the compositor's base graphics, not the per-blend-mode graphics the drawing
        // methods use.
        return this.compositor.GetBaseGraphics();
    }

    public void ApplyRenderingOptions(DraneZo.RenderingOptions options)
    {
        // A null argument becomes a default options object, so renderingOptions is never null
        // after this call.
        if (options==null)
            options = new DraneZo.RenderingOptions()  ;

        renderingOptions = options;
        // Zero limits are replaced in the caller's own options object: 0 fonts becomes 10 and 0
        // symbols becomes 100.
        if (options.MaxFontsCacheSize == 0)
            options.MaxFontsCacheSize = 10;
        if (options.MaxSymbolsCacheSize == 0)
            options.MaxSymbolsCacheSize = 100;
        // Both caches are rebuilt from scratch, so calling this again discards every cached font
        // and glyph metric.
        glyphCache = new MinimumCountRule<IFontDescriptor, MinimumCountRule<Glyph, GlyphMetrics>>(options.MaxFontsCacheSize);
        renderCache = new RenderCacheSet(options.MaxFontsCacheSize, options.MaxSymbolsCacheSize);
    }

    /// <summary>
    /// Gives the path bounds, or false when there is nothing sensible to draw. For example, an
    /// empty path or bounds 2e7 wide both return false, and StrokePath then draws nothing.
    /// </summary>
    private bool TryGetBounds(GraphicsPath path, out System.Drawing.RectangleF bounds)
    {
        bounds = System.Drawing.RectangleF.Empty;
        if (path.PointCount == 0)
        {
            return false;
        }
        bounds = path.GetBounds();
        if (bounds.Width > 10000000f || bounds.Height > 10000000f)
        {
            return false;
        }
        return true;
    }

    protected override void StrokePath(IAnimator animator, IPathContext path)
    {
        // The pen source receives the device resolution before the path is converted.
        animator.Resize(path, this.GetResolution().X, this.GetResolution().Y);
        // The caller's path is flipped in place into device coordinates; it is not cloned.
        path.ApplyTransform(this.flipMatrix);
        System.Drawing.Pen pen;
        System.Drawing.Drawing2D.GraphicsPath graphicsPath = ((GraphicsPathBuilder)path).Produce();
        if (!this.TryGetBounds(graphicsPath, out System.Drawing.RectangleF bounds))
        {
            return;
        }
        // Line width in device units; a width of 0 is kept here and handled by the dash code
        // below.
        float lineWidth = (float)ToDeviceLength(this.GetState().GetLineWidth());
        PenWrapper wrapper = (PenWrapper)(object)animator;
        // With no ready pen, the paint builds one sized to the path bounds. Otherwise the ready
        // pen is cloned so the width, cap and dash changes below do not alter the wrapper's pen.
        if (wrapper.Produce() == null)
        {
            pen = ((OutlineRenderer)wrapper.GetPaint()).CreatePen(bounds, lineWidth);
        }
        else
        {
            pen = (System.Drawing.Pen)wrapper.Produce().Clone();
        }
        // A purely horizontal or vertical path has zero height or width. For a line from (0,10) to
        // (100,10) with width 4, bounds (0,10,100,0) grow to (-2,8,104,4) so the region covers the
        // stroke.
        if (bounds.Width == 0f || bounds.Height == 0f)
        {
            bounds.Inflate(lineWidth / 2f, lineWidth / 2f);
        }
        this.compositor.BeginRegion(bounds, true, false, false);
        try
        {
            System.Drawing.Drawing2D.LineCap lineCap = ToLineCap(this.GetState().GetLineCap());
            // The dash array holds dash and gap lengths with the phase as its last element.
            // Dashing applies only when there are at least two elements and the second exceeds
            // 0.01 in magnitude.
            if (this.GetState().GetDashPattern() != null)
            {
                int count = this.GetState().GetDashPattern().Length;
                if (count > 1 && System.Math.Abs(this.GetState().GetDashPattern()[1]) > 0.01f)
                {
                    // A zero-width line gets width 72 / vertical resolution, for example 0.5 at
                    // 144 dpi, so the divisions below are never by zero.
                    if (lineWidth == 0f)
                    {
                        lineWidth = 72f / this.GetResolution().Y;
                    }

                    // GDI+ expresses DashOffset and DashPattern as multiples of the pen width, so
                    // device lengths are divided by the width.
                    pen.DashOffset = (float)ToDeviceLength(this.GetState().GetDashPattern()[count - 1]) / lineWidth;
                    float[] dashes = new float[count - 1];
                    System.Array.Copy(this.GetState().GetDashPattern(), 0, dashes, 0, count - 1);
                    for (int index = 0;
                        index < dashes.Length;
                        index++)
                    {
                        // Dividing by at least 1 keeps thin pens from stretching dashes. A 6-unit
                        // dash with width 0.5 stays 6 instead of becoming 12.
                        dashes[index] = (float)ToDeviceLength(dashes[index]) / System.Math.Max(lineWidth, 1f);
                    }
                    // With round or square caps, one width unit moves from the first gap to the
                    // first dash. For example, [3,2] becomes [4,1].
                    if (lineCap != LineCap.Flat && dashes.Length > 1)
                    {
                        dashes[0] = dashes[0] + 1f;
                        dashes[1] = dashes[1] - 1f;
                    }
                    for (int index = 0;
                        index < dashes.Length;
                        index++)
                    {
                        // Every entry is raised to at least 1. For example, [0.4,2] becomes [1,2],
                        // and a gap reduced to 0 above becomes 1.
                        if (dashes[index] < 1f)
                        {
                            dashes[index] = 1f;
                        }
                    }
                    pen.DashPattern = dashes;
                    pen.DashCap = ToDashCap(this.GetState().GetLineCap());
                }
            }
            pen.Width = lineWidth;
            pen.EndCap = lineCap;
            pen.LineJoin = ToLineJoin(this.GetState().GetLineJoin());
            pen.MiterLimit = this.GetState().GetMiterLimit();
            pen.StartCap = lineCap;
            // With caps that draw beyond the path ends, a first line point equal to its start
            // point is moved slightly so the zero-length segment still has a direction.
            if ((pen.EndCap != LineCap.Flat && pen.EndCap != LineCap.NoAnchor) || (pen.StartCap != LineCap.Flat && pen.StartCap != LineCap.NoAnchor))
            {
                graphicsPath = this.FixDegenerateSegments(graphicsPath);
            }
            // The stroke is drawn on the graphics for the current blend mode. An
            // OutOfMemoryException from GDI+ is caught below, so the stroke is dropped and the
            // finally block still runs.
            this.compositor.GetGraphicsFor(this.GetBlendMode()).DrawPath(pen, graphicsPath);
        }
        catch (System.OutOfMemoryException)
        {
        }
        finally
        {
            // The finally block always disposes the pen and closes the region opened above, using
            // the stroke color space for placement.
            pen.Dispose();
            LayerCompositor.BlendOptions options = new LayerCompositor.BlendOptions
            {
                Layer = this.GetPlacement(this.GetState().GetStrokeColorSpace()),
                Mode = this.GetBlendMode(),
                Opacity = this.GetState().GetAlpha()
            }
            ;
            this.compositor.EndRegion(options);
        }
    }

    protected override void FillShape(ISessionHolder session, IPathContext path)
    {
        // The caller's path is flipped in place to device coordinates.
        path.ApplyTransform(this.flipMatrix);
        System.Drawing.Graphics graphics;
        System.Drawing.Brush brush = ((BrushWrapper2)session).Produce();
        bool isPattern = this.GetState().GetFillColor() is PatternPaint;
        // For a texture brush whose fill is not a PatternPaint, the brush transform is rebuilt
        // from the pattern matrix and then flipped about the image height. Matrix (1,0,0,-1,0,h)
        // maps row y to h - y, so row 0 of a 50-pixel image lands at 50.
        if (brush is System.Drawing.TextureBrush)
        {
            System.Drawing.TextureBrush textureBrush = (System.Drawing.TextureBrush)brush;
            if (!isPattern)
            {
                IMatrixTransform matrix = PatternPaint.GetPatternMatrix(this, new PathProvider(textureBrush.Transform), !isPattern);
                matrix.Multiply(new PathProvider(1.0F, 0.0F, 0.0F, -1.0F, 0.0F, (float)textureBrush.Image.Height));
                textureBrush.Transform = ((PathProvider)matrix).Produce();
            }
        }
        GraphicsPath graphicsPath = ((GraphicsPathBuilder)path).Produce();
        System.Drawing.RectangleF bounds = graphicsPath.GetBounds();
        // A pending frame in the compositor turns blending on for this fill; the finally block
        // turns it off again.
        if (this.compositor.GetPendingFrame() != null)
        {
            this.compositor.SetBlendEnabled(true);
        }
        this.compositor.BeginRegion(bounds, true, false, false);
        try
        {
            bool smoothingChanged = false;
            graphics = this.compositor.GetGraphicsFor(this.GetBlendMode());
            System.Drawing.Drawing2D.SmoothingMode previousSmoothing = graphics.SmoothingMode;
            // When SharpRectangles is set and path.IsEmpty() is true, anti-aliasing is turned off
            // for this fill only.
            if (this.imageOptions.SharpRectangles && path.IsEmpty())
            {
                smoothingChanged = true;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            }
            // A pattern fill is painted by the paint's renderer inside the path instead of by
            // FillPath.
            if (isPattern)
            {
                OutlineRenderer renderer = (OutlineRenderer)((BrushWrapper2)session).GetTexture();
                renderer.SetTarget(graphics, graphicsPath);
                renderer.Begin();
            }
            else
            {
                graphics.FillPath(brush, graphicsPath);
            }
            if (this.imageOptions.SharpRectangles && smoothingChanged)
            {
                graphics.SmoothingMode = previousSmoothing;
            }
        }
        finally
        {
            // Always closes the region, placed by the fill color space through GetPlacement().
            LayerCompositor.BlendOptions options = new LayerCompositor.BlendOptions
            {
                Layer = this.GetPlacement(),
                Mode = this.GetBlendMode(),
                Opacity = this.GetState().GetAlpha()
            }
            ;
            this.compositor.EndRegion(options);
            if (this.compositor.GetBlendEnabled())
            {
                this.compositor.SetBlendEnabled(false);
            }
        }
    }

    protected override IPathContext DrawText(IDocumentNode2 node, IRenderContext2 context)
    {
        // System fonts are used only when all three conditions hold: the option is on, the node
        // has the SystemFont flag, and the mode is plain FillText. That path returns no clip path.
        if (this.imageOptions.UseSystemFonts && (node.GetFlags() & TextNodeFlags.SystemFont) != 0 && this.GetTextState().GetRenderingMode() == DraneZo.Text.TextRenderingMode.FillText)
        {
            this.DrawTextWithSystemFont(node, context);
            return null;
        }
        IPathContext clipPath;
        // The glyph-outline path sets clipPath only for modes that add to clipping; otherwise it
        // stays null.
        this.DrawGlyphPaths(node, out clipPath);
        return clipPath;
    }

    public override void DrawImage5(IDisplaySurface surface)
    {
        bool ownsBitmap = false;
        // Decoded bitmap of the surface; its resolution is changed in place on the next line.
        var bitmap = ((BitmapSurface)surface).Capture();
        System.IO.MemoryStream stream = null;
        System.Drawing.Drawing2D.Matrix matrix = null;
        try
        {
            bitmap.SetResolution(this.GetResolution().X, this.GetResolution().Y);
            // Maps image pixels through the unit square and the current transform into device
            // space.
            System.Drawing.Drawing2D.Matrix imageMatrix = this.CreateImageMatrix(bitmap.Width, bitmap.Height);
            matrix = imageMatrix;
            // The region spans the current clip bounds, not just the image area.
            System.Drawing.RectangleF clipBounds = this.compositor.GetGraphicsFor(this.GetBlendMode()).ClipBounds;
            // Saved because MakePaletteTransparent may change the suspend flags; the inner finally
            // restores them.
            LayerCompositor.SuspendFlags suspendFlags = this.compositor.GetSuspendFlags();
            LayerCompositor.BlendMode2 blendMode = this.GetBlendMode();
            this.MakePaletteTransparent(bitmap, blendMode);
            this.compositor.BeginRegion(clipBounds, true, false, false);
            // Ready surfaces switch on the compositor's pending frame for this draw; the inner
            // finally switches it off.
            if (surface.IsReady())
            {
                this.compositor.EnablePendingFrame();
            }
            this.ApplyImageTransform(matrix, bitmap, out System.Drawing.Drawing2D.SmoothingMode previousSmoothing, out InterpolationMode previousInterpolation);
            try
            {
                System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes();
                // TileFlipXY mirrors the image past its edges when sampling, so scaled edge pixels
                // do not blend with empty space. GraphicsContext targets use default attributes.
                if (!(this.optionHost is GraphicsContext))
                {
                    attributes.SetWrapMode(WrapMode.TileFlipXY);
                }
                try
                {
                    // The destination is the bitmap's own pixel rectangle; the graphics transform
                    // set by ApplyImageTransform carries it onto the page.
                    this.compositor.GetGraphicsFor(this.GetBlendMode()).DrawImage(bitmap,
                        new Rectangle(0, 0, bitmap.Width, bitmap.Height),
                        0,
                        0,
                        bitmap.Width,
                        bitmap.Height,
                        GraphicsUnit.Pixel,
                        attributes);
                    return;
                }
                catch (System.OutOfMemoryException exception)
                {
                    // GDI+ out-of-memory is rethrown as RenderingOutOfMemoryException with the
                    // original exception as the inner one.
                    ThrowOutOfMemory(exception);
                    return;
                }
            }
            finally
            {
                // The transform is reset to identity, not to its earlier value, and the saved
                // interpolation and smoothing modes are put back.
                this.RestoreGraphics(previousSmoothing, previousInterpolation);
                LayerCompositor.BlendOptions options = new LayerCompositor.BlendOptions
                {
                    Layer = this.GetPlacement(this.GetState().GetFillColorSpace()),
                    Mode = this.GetBlendMode(),
                    Opacity = this.GetState().GetAlpha()
                }
                ;
                this.compositor.EndRegion(options);
                this.compositor.SetSuspendFlags(suspendFlags);
                if (surface.IsReady())
                {
                    this.compositor.DisablePendingFrame();
                }
            }
        }
        finally
        {
            if (ownsBitmap && bitmap != null)
            {
                bitmap.Dispose();
            }
            if (stream != null)
            {
                stream.Dispose();
            }
        }
    }

    public override void DrawTexturedImage(IDisplaySurface surface, ITypedValue paint)
    {
        bool ownsBitmap = false;
        // The image acts as a shape whose visible pixels take their color from paint;
        // ComposeTexturedImage does the pixel work.
        var bitmap = ((BitmapSurface)surface).Capture();
        System.Drawing.Bitmap composed = null;
        System.IO.MemoryStream stream = null;
        System.Drawing.Drawing2D.Matrix matrix = null;
        try
        {
            bitmap.SetResolution(this.GetResolution().X, this.GetResolution().Y);
            System.Drawing.Drawing2D.Matrix imageMatrix = this.CreateImageMatrix(bitmap.Width, bitmap.Height);
            matrix = imageMatrix;
            System.Drawing.RectangleF clipBounds = this.compositor.GetGraphicsFor(this.GetBlendMode()).ClipBounds;
            // Produces a device-space bitmap already cropped to the image's transformed bounds, so
            // it is drawn below with only a translation to bounds.X and bounds.Y.
            composed = this.ComposeTexturedImage(bitmap, matrix, paint, out System.Drawing.RectangleF bounds);
            this.compositor.BeginRegion(clipBounds, true, false, false);
            // The matrix is a pure translation, so its scale is 1 and ApplyImageTransform never
            // picks nearest-neighbor sampling here.
            this.ApplyImageTransform(new System.Drawing.Drawing2D.Matrix(1f, 0f, 0f, 1f, bounds.X, bounds.Y), bitmap, out System.Drawing.Drawing2D.SmoothingMode previousSmoothing, out InterpolationMode previousInterpolation);
            try
            {
                System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes();
                if (!(this.optionHost is GraphicsContext))
                {
                    attributes.SetWrapMode(WrapMode.TileFlipXY);
                }
                try
                {
                    this.compositor.GetGraphicsFor(this.GetBlendMode()).DrawImage(composed,
                        new Rectangle(0, 0, composed.Width, composed.Height),
                        0,
                        0,
                        composed.Width,
                        composed.Height,
                        GraphicsUnit.Pixel,
                        attributes);
                    return;
                }
                catch (System.OutOfMemoryException exception)
                {
                    ThrowOutOfMemory(exception);
                    return;
                }
            }
            finally
            {
                this.RestoreGraphics(previousSmoothing, previousInterpolation);
                LayerCompositor.BlendOptions options = new LayerCompositor.BlendOptions
                {
                    Layer = this.GetPlacement(this.GetState().GetFillColorSpace()),
                    Mode = this.GetBlendMode(),
                    Opacity = this.GetState().GetAlpha()
                }
                ;
                this.compositor.EndRegion(options);
            }
        }
        finally
        {
            // The composed bitmap belongs to this method and is disposed whether or not drawing
            // succeeded.
            if (composed != null)
            {
                composed.Dispose();
            }
            if (ownsBitmap && bitmap != null)
            {
                bitmap.Dispose();
            }
            if (stream != null)
            {
                stream.Dispose();
            }
        }
    }

    private System.Drawing.Bitmap ComposeTexturedImage(System.Drawing.Bitmap image, System.Drawing.Drawing2D.Matrix matrix, ITypedValue paint, out System.Drawing.RectangleF bounds)
    {
        // The image rectangle pushed through matrix gives its device-space outline; the outline's
        // bounds define the output area.
        System.Drawing.Drawing2D.GraphicsPath outline = new System.Drawing.Drawing2D.GraphicsPath();
        outline.AddRectangle(new System.Drawing.Rectangle(0, 0, image.Width, image.Height));
        outline.Transform(matrix);
        bounds = outline.GetBounds();
        // The area is rounded and clamped to the page. Bounds (-10.4, 20.6, 300.2, 5000) on a
        // 612×792 page give left 0, top 21, width 300 and height 792.
        int left = System.Math.Max((int)System.Math.Round((double)bounds.X), 0);
        int top = System.Math.Max((int)System.Math.Round((double)bounds.Y), 0);
        int height = System.Math.Min((int)System.Math.Round((double)bounds.Height), this.GetHeight());
        int width = System.Math.Min((int)System.Math.Round((double)bounds.Width), this.GetWidth());
        System.Drawing.Rectangle area = new System.Drawing.Rectangle(left, top, width, height);
        // Page-sized transparent bitmap that receives only the paint.
        System.Drawing.Bitmap page = new System.Drawing.Bitmap(this.GetWidth(), this.GetHeight(), PixelFormat.Format32bppArgb);
        System.Drawing.Bitmap result = null;
        System.Drawing.Graphics pageGraphics = System.Drawing.Graphics.FromImage(page);
        try
        {
            // An ImagePaint fills just the image outline with a texture brush flipped about its
            // own height. A PatternPaint fills the whole page. Any other paint leaves the page
            // empty, so the pixel loop changes nothing.
            if (paint is ImagePaint)
            {
                ImagePaint imagePaint = paint as ImagePaint;
                System.Drawing.TextureBrush textureBrush = new System.Drawing.TextureBrush(imagePaint.Produce());
                IMatrixTransform paintMatrix = PatternPaint.GetPatternMatrix(this, imagePaint.GetMatrix(), true);
                paintMatrix.Multiply(new PathProvider(1.0F, 0.0F, 0.0F, -1.0F, 0.0F, (float)textureBrush.Image.Height));
                textureBrush.Transform = ((PathProvider)paintMatrix).Produce();
                pageGraphics.FillPath(textureBrush, outline);
                textureBrush.Dispose();
            }
            else if (paint is PatternPaint)
            {
                System.Drawing.Drawing2D.GraphicsPath pagePath = new System.Drawing.Drawing2D.GraphicsPath();
                OutlineRenderer renderer = (OutlineRenderer)((PatternPaint)paint).CreatePaint(this, this.GetState().GetAlpha(), false);
                pagePath.AddRectangle(new System.Drawing.Rectangle(0, 0, page.Width, page.Height));
                renderer.SetTarget(pageGraphics, pagePath);
                renderer.Begin();
            }
            // The image itself is drawn into a bitmap the size of the area. Its matrix is shifted
            // by -bounds so its top-left corner lands at pixel (0,0).
            result = new System.Drawing.Bitmap(area.Width, area.Height, PixelFormat.Format32bppArgb);
            var resultGraphics = System.Drawing.Graphics.FromImage(result);
            try
            {
                System.Drawing.Drawing2D.Matrix shifted = matrix.Clone();
                shifted.Translate(-bounds.X, -bounds.Y, MatrixOrder.Append);
                resultGraphics.Transform = shifted;
                ImageAttributes attributes = new ImageAttributes();
                attributes.SetWrapMode(WrapMode.TileFlipXY);
                resultGraphics.DrawImage(image,
                    new Rectangle(0, 0, image.Width, image.Height),
                    0,
                    0,
                    image.Width,
                    image.Height,
                    GraphicsUnit.Pixel,
                    attributes);
            }
            finally
            {
                if (resultGraphics != null)
                {
                    ((System.IDisposable)resultGraphics).Dispose();
                }
            }
            // Locks the same area of the page so page rows and result rows line up pixel for
            // pixel.
            System.Drawing.Imaging.BitmapData pageData = page.LockBits(area, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            System.Drawing.Imaging.BitmapData resultData = result.LockBits(new System.Drawing.Rectangle(0, 0, result.Width, result.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            // Copies whole strides for every row except the last, where only the used width is
            // read. With stride 2448, height 10 and width 300, that is 2448*9+1200 = 23232 bytes.
            int pageLength = pageData.Stride * (pageData.Height - 1) + resultData.Width * 4;
            byte[] pageBytes = new byte[pageLength];
            System.Runtime.InteropServices.Marshal.Copy(pageData.Scan0, pageBytes, 0, pageLength);
            byte[] resultBytes = new byte[resultData.Stride * resultData.Height];
            System.Runtime.InteropServices.Marshal.Copy(resultData.Scan0, resultBytes, 0, resultData.Stride * resultData.Height);
            int row;
            int pageIndex;
            int resultIndex;
            // Format32bppArgb stores each pixel as B,G,R,A, so offset +3 is alpha. Where both the
            // image pixel and the paint pixel are non-transparent, the image pixel's B, G and R
            // are replaced by the paint's and its own alpha is kept.
            for (row = 0;
                row < pageData.Height;
                row++)
            {
                pageIndex = row * pageData.Stride + 3;
                resultIndex = row * resultData.Stride + 3;
                for (int column = 0;
                    column < resultData.Width;
                    column++)
                {
                    if (resultBytes[resultIndex] != 0 && pageBytes[pageIndex] != 0)
                    {
                        resultBytes[resultIndex - 1] = pageBytes[pageIndex - 1];
                        resultBytes[resultIndex - 2] = pageBytes[pageIndex - 2];
                        resultBytes[resultIndex - 3] = pageBytes[pageIndex - 3];
                    }
                    pageIndex += 4;
                    resultIndex += 4;
                }
            }
            // Writes the recolored pixels back before unlocking; skipping this would leave the
            // result bitmap unchanged.
            System.Runtime.InteropServices.Marshal.Copy(resultBytes, 0, resultData.Scan0, resultData.Stride * resultData.Height);
            page.UnlockBits(pageData);
            result.UnlockBits(resultData);
        }
        finally
        {
            if (pageGraphics != null)
            {
                ((System.IDisposable)pageGraphics).Dispose();
            }
        }
        // Only the page scratch bitmap is disposed; the caller owns and disposes the returned
        // bitmap.
        page.Dispose();
        return result;
    }

    private System.Drawing.Drawing2D.Matrix CreateImageMatrix(int width, int height)
    {
        // Clone of the current transform, so the state's matrix is not changed.
        var result = ((PathProvider)this.GetState().GetTransform()).Produce().Clone();
        System.Drawing.Drawing2D.Matrix scaled = result;
        // Prepended, so it acts first. For a 200×100 image, pixel (0,100) goes to (0,0) and pixel
        // (200,0) to (1,1) in the unit square, which the current transform then places on the
        // page.
        scaled.Multiply(new System.Drawing.Drawing2D.Matrix(1f / width, 0f, 0f, -1f / height, 0f, 1f));
        // Appended, so the device flip acts last.
        result.Multiply(((PathProvider)this.flipMatrix).Produce(), MatrixOrder.Append);
        return result;
    }

    private void ApplyImageTransform(System.Drawing.Drawing2D.Matrix matrix, System.Drawing.Bitmap bitmap, out System.Drawing.Drawing2D.SmoothingMode previousSmoothing, out System.Drawing.Drawing2D.InterpolationMode previousInterpolation)
    {
        System.Drawing.Graphics graphics = this.compositor.GetGraphicsFor(this.GetBlendMode());
        // The graphics keeps this transform until RestoreGraphics resets it; the old modes are
        // returned through the out parameters.
        graphics.Transform = matrix;
        previousInterpolation = graphics.InterpolationMode;
        previousSmoothing = graphics.SmoothingMode;
        // Only images under 30 pixels on both sides are checked. If either basis vector of the
        // matrix is at least 4 device pixels long, nearest-neighbor sampling is used, so each
        // source pixel is drawn as a hard-edged block. For example, a 16×16 image drawn 128 pixels
        // wide has length 8.
        if (bitmap.Width < 30)
        {
            if (bitmap.Height < 30)
            {
                if (System.Math.Sqrt(System.Math.Pow(matrix.Elements[0], 2d) + System.Math.Pow(matrix.Elements[1], 2d)) >= 4d)
                {
                    graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                    return;
                }
                if (System.Math.Sqrt(System.Math.Pow(matrix.Elements[2], 2d) + System.Math.Pow(matrix.Elements[3], 2d)) >= 4d)
                {
                    graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                }
            }
        }
    }

    private void MakePaletteTransparent(System.Drawing.Bitmap bitmap, LayerCompositor.BlendMode2 blendMode)
    {
        // Only 1-bit indexed images are changed, and only under a non-Normal blend mode.
        if (bitmap.PixelFormat != System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
        {
            return;
        }
        if (blendMode == LayerCompositor.BlendMode2.Normal)
        {
            return;
        }
        // Bitmap.Palette returns a copy, so the changed palette must be assigned back.
        System.Drawing.Imaging.ColorPalette palette = bitmap.Palette;
        System.Drawing.Color black = System.Drawing.Color.FromArgb(0, 0, 0);
        System.Drawing.Color white = System.Drawing.Color.FromArgb(255, 255, 255);
        int index = -1;
        // Applies only to exact black-and-white palettes; any other pair leaves index -1 and
        // changes nothing.
        if (palette.Entries[0] == white && palette.Entries[1] == black)
        {
            index = this.GetTransparentIndex(blendMode, false);
        }
        else if (palette.Entries[1] == white && palette.Entries[0] == black)
        {
            index = this.GetTransparentIndex(blendMode, true);
        }
        if (index != -1)
        {
            palette.Entries[index] = Color.Transparent;
            bitmap.Palette = palette;
            // The compositor is told the image now carries its own transparency. DrawImage5
            // restores the earlier flags afterwards.
            this.compositor.SetSuspendFlags(LayerCompositor.SuspendFlags.Transparency);
        }
    }

    private int GetTransparentIndex(LayerCompositor.BlendMode2 blendMode, bool blackFirst)
    {
        // Multiply and Darken make the white entry transparent. Screen and Lighten make the black
        // entry transparent. blackFirst tells which index holds which color. Overlay and every
        // other mode return -1.
        switch (blendMode)
        {
            case LayerCompositor.BlendMode2.Multiply:
            case LayerCompositor.BlendMode2.Darken:
                if (blackFirst)
                {
                    return 1;
                }
                return 0;
            case LayerCompositor.BlendMode2.Screen:
            case LayerCompositor.BlendMode2.Lighten:
                if (blackFirst)
                {
                    return 0;
                }
                return 1;
            case LayerCompositor.BlendMode2.Overlay:
            default:
                return -1;
        }
    }

    private void RestoreGraphics(System.Drawing.Drawing2D.SmoothingMode previousSmoothing, System.Drawing.Drawing2D.InterpolationMode previousInterpolation)
    {
        // Resets to identity rather than to any earlier transform; callers rely on no other
        // transform being set there.
        this.compositor.GetGraphicsFor(this.GetBlendMode()).Transform = new System.Drawing.Drawing2D.Matrix();
        this.compositor.GetGraphicsFor(this.GetBlendMode()).InterpolationMode = previousInterpolation;
        this.compositor.GetGraphicsFor(this.GetBlendMode()).SmoothingMode = previousSmoothing;
    }

    protected override void Clip(IPathContext path, FillRuleKind fillRule)
    {
        // Infinite clip paths are ignored. Others are cloned so the caller's path keeps its
        // coordinates, then moved through the current transform and the flip into device space.
        if (!path.IsInfinite())
        {
            path = path.Clone();
            path.ApplyTransform(this.GetState().GetTransform());
            path.ApplyTransform(this.flipMatrix);
            this.ApplyClip(path, fillRule);
        }
    }

    private void ApplyClip(IPathContext path, FillRuleKind fillRule)
    {
        // The fill rule is handed to the path through SetTransform before it is intersected with
        // the state's clip.
        path.SetTransform(fillRule);
        IClipPath clip = this.GetState().GetClip();
        clip.Intersect(path);
        // The compositor receives the combined clip after each intersection, so later drawing is
        // limited to it.
        compositor.SetClipRegion(((ClipWrapper)clip).Produce());
    }

    public override void PushState()
    {
        base.PushState();
    }

    public override void OnEnter()
    {
        // After the base class restores state, the state's clip and group layer are applied again
        // to the compositor.
        base.OnEnter();
        if (this.GetState() != null)
        {
            compositor.SetClipRegion(((ClipWrapper)this.GetState().GetClip()).Produce());
            INullableFlags group = this.GetState().GetGroup();
            LayerCompositor.LayerSource source = this.GetLayerSource(group);
            this.compositor.SetLayerSource(source, false);
            // The source is released right away, so the next lookup for this group builds a new
            // LayerSource from the group's stored bitmap.
            this.ReleaseLayerSource(group);
        }
    }

    public override void OnTextBegin(INullableFlags group)
    {
        // Starts a layer for the group. The source stays in layerSources until OnTextEnd or
        // ShowGlyph releases it.
        LayerCompositor.LayerSource source = this.GetLayerSource(group);
        this.compositor.BeginLayer(source, false);
    }

    public override void OnTextEnd(INullableFlags group)
    {
        // Finds the same cached source OnTextBegin created, merges it with the group's placement,
        // blend mode and alpha, then drops it from the map.
        LayerCompositor.LayerSource source = this.GetLayerSource(group);
        LayerCompositor.BlendOptions options = new LayerCompositor.BlendOptions
        {
            Layer = this.GetPlacement(group),
            Mode = this.GetBlendMode(),
            Opacity = this.GetState().GetAlpha()
        }
        ;
        compositor.EndLayer(source, options);
        this.ReleaseLayerSource(group);
    }

    public override void SetBackdrop(INullableFlags group, ITypedValue backdrop)
    {
        LayerCompositor.LayerSource source = this.GetLayerSource(group);
        // A null backdrop and a pure black one (R, G and B all 0) both start the layer
        // transparent; any other color fills it.
        if (backdrop != null)
        {
            System.Drawing.Color color = ((RgbColor)backdrop).Produce();
            if (color.R == 0 && color.G == 0 && color.B == 0)
            {
                compositor.BeginLayerWithColor(source, Color.Transparent);
            }
            else
            {
                compositor.BeginLayerWithColor(source, color);
            }
        }
        else
        {
            compositor.BeginLayerWithColor(source, Color.Transparent);
        }
    }

    public override void ShowGlyph(INullableFlags group)
    {
        LayerCompositor.LayerSource source = this.GetLayerSource(group);
        LayerCompositor.BlendOptions options = new LayerCompositor.BlendOptions
        {
            Layer = this.GetPlacement(group),
            Mode = this.GetBlendMode(),
            Opacity = this.GetState().GetAlpha()
        }
        ;
        // The last argument tells the compositor whether the group matches the one already
        // recorded in the state.
        compositor.ReplaceLayer(source, options, this.IsSameGroup(this.GetState().GetGroup(), group));
        // The layer's bitmap is stored on the group before release, so a later GetLayerSource for
        // it starts from this content.
        this.StoreGroupBitmap(source, group);
        this.GetState().SetGroup(group);
        this.ReleaseLayerSource(group);
    }

    private bool IsSameGroup(INullableFlags current, INullableFlags other)
    {
        // A null group or a group with no id never matches.
        if (other != null)
        {
            int? id = other.GetId();
            if (id.HasValue)
            {
                return this.IsSameGroup(current, id.Value);
            }
        }
        return false;
    }

    private bool IsSameGroup(INullableFlags current, int id)
    {
        int? currentId;
        // Compares nullable ids: current id 3 and id 3 match; a null current group or a null
        // current id do not.
        return current != null && (currentId = current.GetId()) == id;
    }

    public override void EndTextRun()
    {
        // Clears the compositor's layer source, passing whether the state's group is the current
        // group, and forgets the state's group.
        this.compositor.SetLayerSource(null, this.IsSameGroup(this.GetState().GetGroup(), this.GetCurrentGroup()));
        this.GetState().SetGroup(null);
    }

    public override void Dispose()
    {
        // The state is released only when this instance owns it; the compositor, which holds the
        // bitmap and graphics, is always disposed when present.
        if (this.OwnsState())
        {
            this.GetState().Release();
        }
        if (this.compositor != null)
        {
            this.compositor.Dispose();
        }
        this.layerSources.Clear();
    }

    public IDisplaySurface CreateSnapshot()
    {
        // Wraps the compositor's base bitmap with its transparent background. Unlike
        // GetDisplaySurface, it adds no white fill and creates a new surface on every call.
        return new BitmapSurface(this.compositor.GetBaseBitmap());
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override IDisplaySurface GetDisplaySurface()
    {
        // Double-checked locking: the unlocked test keeps later calls cheap, and the second test
        // inside the lock stops two threads from both building the surface.
        if (this.displaySurface == null)
        {
            lock (this.syncRoot)
            {
                if (this.displaySurface == null)
                {
                    BitmapFactory factory = BitmapFactory.CreateScope(new MemoryRetryPolicy());
                    factory.Enter();
                    try
                    {
                        BitmapFactory.AttemptResult result;
                        do
                        {
                            result = BitmapFactory.AttemptResult.Done;
                            System.Drawing.Bitmap bitmap = null;
                            System.Drawing.Graphics graphics = null;
                            try
                            {
                                int width;
                                int height;
                                float scale;
                                // FitSize may shrink the requested size and reports the scale
                                // applied; the loop asks again after each out-of-memory failure.
                                factory.FitSize(this.compositor.GetBaseBitmap().Width, this.compositor.GetBaseBitmap().Height, 3, out width, out height, out scale);
                                bitmap = BitmapFactory.CreateBitmap(width, height, this.pixelFormat);
                                // Resolution is scaled with the size so the physical page size
                                // stays the same. For example, a 144 dpi page at scale 0.5 becomes
                                // 72 dpi.
                                if (scale != 1f)
                                {
                                    bitmap.SetResolution(this.compositor.GetBaseBitmap().HorizontalResolution * scale, this.compositor.GetBaseBitmap().VerticalResolution * scale);
                                }
                                else
                                {
                                    bitmap.SetResolution(this.compositor.GetBaseBitmap().HorizontalResolution, this.compositor.GetBaseBitmap().VerticalResolution);
                                }
                                graphics = System.Drawing.Graphics.FromImage(bitmap);
                                // White fill under the transparent drawing bitmap gives the
                                // flattened image an opaque paper background.
                                graphics.FillRectangle(System.Drawing.Brushes.White, 0, 0, width, height);
                                graphics.SmoothingMode = smoothingMode;
                                graphics.InterpolationMode = imageOptions.HighQualityInterpolation ? InterpolationMode.HighQualityBicubic : interpolationMode;
                                graphics.TextRenderingHint = textRenderingHint;
                                graphics.DrawImage(this.compositor.GetBaseBitmap(), 0, 0, bitmap.Width, bitmap.Height);
                                graphics.Dispose();
                                this.displaySurface = new BitmapSurface(bitmap);
                            }
                            catch (System.Exception exception)
                            {
                                // Partial bitmaps are disposed on any failure. Out-of-memory
                                // errors ask the factory for the next attempt and rethrow once it
                                // reports Failed. Any other exception is rethrown at once.
                                if (graphics != null)
                                {
                                    graphics.Dispose();
                                }
                                if (bitmap != null)
                                {
                                    bitmap.Dispose();
                                }
                                if (BitmapFactory.IsOutOfMemory(exception))
                                {
                                    result = factory.NextAttempt();
                                    if (result == BitmapFactory.AttemptResult.Failed)
                                    {
                                        throw;
                                    }
                                }
                                else
                                {
                                    throw;
                                }
                            }
                        }
                        while (result != BitmapFactory.AttemptResult.Done);
                    }
                    finally
                    {
                        // Exit always balances the Enter above, even when an exception escapes.
                        factory.Exit();
                    }
                }
            }
        }
        return this.displaySurface;
    }

    public override void DrawDot(float x, float y)
    {
        // Fills a 1×1 rectangle at (x,y) in the graphics' current coordinates, without the flip or
        // a compositor region.
        System.Drawing.Brush brush = ((BrushWrapper2)BoundsFactory.CreateBrush(this.GetState().GetFillColor(), (double)this.GetState().GetAlpha(), this.Snapshot())).Produce();
        this.compositor.GetGraphicsFor(this.GetBlendMode()).FillRectangle(brush, new System.Drawing.RectangleF(x, y, 1f, 1f));
    }

    /// <summary>Returns cached data for rendering.</summary>
    /// <returns>The cached data.</returns>
    public RenderCacheSet Context()
    {
        // Null until ApplyRenderingOptions has run.
        return renderCache;
    }

    private string StripSubsetPrefix(string fontName)
    {
        // Returns the text after the last '+'. "ABCDEF+Arial" gives "Arial", a name without '+' is
        // unchanged, and null or empty is returned as is.
        if (string.IsNullOrEmpty(fontName))
        {
            return fontName;
        }
        string[] parts = fontName.Split(new char[] { '+' });
        string name = parts[parts.Length - 1];
        return name;
    }

    private void DrawTextWithSystemFont(IDocumentNode2 node, IRenderContext2 context)
    {
        System.Drawing.Brush brush = ((BrushWrapper2)BoundsFactory.CreateBrush(this.GetState().GetFillColor(), (double)this.GetState().GetAlpha(), this.Snapshot())).Produce();
        ((PenWrapper)BoundsFactory.CreatePen(this.GetState().GetStrokeColor(), this.GetState().GetStrokeAlpha(), this.Snapshot(), this)).Produce();
        ((GraphicsPathBuilder)BoundsFactory.CreatePath(this.Snapshot())).Produce();
        // The GDI+ font is looked up by the node font's title with any subset prefix removed.
        string fontName = this.StripSubsetPrefix(node.GetFont().GetTitle());
        System.Drawing.FontStyle style = this.GetFontStyle(node.GetFont());
        System.Drawing.Font font;
        if (this.fontCache != null)
        {
            // The cache key combines name, size and style through a format string from
            // StringTable5, so the same face at another size gets its own cached font.
            string key = string.Format(StringTable5.Lookup(-844356860), fontName, this.GetTextState().GetFontSize(), style);
            if (!this.fontCache.TryGetValue(key, out font))
            {
                font = new System.Drawing.Font(fontName, (float)this.GetTextState().GetFontSize(), style, GraphicsUnit.Pixel);
                this.fontCache.Add(key, font);
            }
        }
        else
        {
            // Font size is in pixels, matching the device units of the graphics.
            font = new System.Drawing.Font(fontName, (float)this.GetTextState().GetFontSize(), style, GraphicsUnit.Pixel);
        }
        // Offsets accumulate the glyph advances. Each glyph's position is taken before its own
        // advance is added.
        double offsetX = 0d;
        double offsetY = 0d;
        if (context != null)
        {
            context.RegisterFont(node.GetFont());
        }
        foreach (IMetricSource character in node.GetText().GetCharacters())
        {
            node.GetFont().AsHost().GetMetrics(character.GetFormat());
            IBox position = BoundsFactory.CreateBox(this.Snapshot(), (float)(offsetX - character.GetSpacing().OffsetX), (float)(offsetY - character.GetSpacing().OffsetY));
            // Horizontal text advances by AdvanceX plus word spacing; vertical text advances only
            // by AdvanceY.
            if (node.IsHorizontal())
            {
                offsetX += character.GetSpacing().AdvanceX + character.GetWordSpacing();
            }
            else
            {
                offsetY += character.GetSpacing().AdvanceY;
            }
            // With SkipEmptyGlyphs set, glyphs equal to Version2.GetZero() or
            // GlyphName.GetNotdef() are not drawn, though their advance was already added.
            if ((node.GetFlags() & TextNodeFlags.SkipEmptyGlyphs) == 0 || ((!(character.GetFormat() is Version2) || character.GetFormat() != Version2.GetZero()) 
							&& (!(character.GetFormat() is GlyphName) || character.GetFormat() != GlyphName.GetNotdef()))
                )
            {
                System.Drawing.Drawing2D.Matrix previousTransform = this.compositor.GetGraphicsFor(this.GetBlendMode()).Transform;
                System.Drawing.Drawing2D.Matrix textMatrix = new System.Drawing.Drawing2D.Matrix();
                // Prepending puts the text matrix before the current transform, so text space maps
                // through the text matrix first.
                textMatrix.Multiply(((PathProvider)this.GetState().GetTransform()).Produce());
                textMatrix.Multiply(new System.Drawing.Drawing2D.Matrix(this.GetTextState().GetTextMatrix().GetScaleX(), this.GetTextState().GetTextMatrix().GetScaleY(), this.GetTextState().GetTextMatrix().GetShearX(), this.GetTextState().GetTextMatrix().GetShearY(), this.GetTextState().GetTextMatrix().GetTranslateX(), this.GetTextState().GetTextMatrix().GetTranslateY()));
                // Flips to device space by negating the shear terms and mirroring the Y
                // translation. An identity text matrix at (100,700) on a 792-pixel page draws at
                // (100,92).
                this.compositor.GetGraphicsFor(this.GetBlendMode()).Transform = new System.Drawing.Drawing2D.Matrix(textMatrix.Elements[0], -1 * textMatrix.Elements[1], -1 * textMatrix.Elements[2], textMatrix.Elements[3], textMatrix.Elements[4], this.GetHeight() - textMatrix.Elements[5]);
                string text = character.GetCharValue().ToString();
                this.DrawSystemString(text, position, font, node.GetFont().GetFormat(), brush);
                // The previous transform is restored after each character, so characters do not
                // compound each other's transforms.
                this.compositor.GetGraphicsFor(this.GetBlendMode()).Transform = previousTransform;
            }
        }
        // Cached fonts stay owned by the cache; only a font created for this call is disposed.
        if (this.fontCache == null)
        {
            font.Dispose();
        }
    }

    private void DrawSystemString(string text, IBox position, System.Drawing.Font font, FontMetrics4 metrics, System.Drawing.Brush brush)
    {
        // Only FillText draws anything here. The other listed modes return silently, and an
        // unlisted mode throws.
        DraneZo.Text.TextRenderingMode mode = this.GetTextState().GetRenderingMode();
        switch (mode)
        {
            case DraneZo.Text.TextRenderingMode.FillText:
                // The origin uses the box's width and height as x and y, moved up by
                // metrics.GetRate() / metrics.GetDivisor() times the font size.
                System.Drawing.PointF origin = new System.Drawing.PointF(position.GetWidth(), position.GetHeight() - (float)(metrics.GetRate() / metrics.GetDivisor() * this.GetTextState().GetFontSize()));
                this.compositor.GetGraphicsFor(this.GetBlendMode()).DrawString(text, font, brush, origin, StringFormat.GenericTypographic);
                return;
            case DraneZo.Text.TextRenderingMode.StrokeText:
            case DraneZo.Text.TextRenderingMode.FillThenStrokeText:
            case DraneZo.Text.TextRenderingMode.Invisible:
            case DraneZo.Text.TextRenderingMode.FillTextAndAddPathToClipping:
            case DraneZo.Text.TextRenderingMode.StrokeTextAndAddPathToClipping:
                return;
        }
        throw new System.ArgumentOutOfRangeException();
    }

    public void DrawGlyphPaths(IDocumentNode2 node, out IPathContext clipPath)
    {
        clipPath = null;
        if (node.GetFont() == null)
        {
            // A node without a font throws ArgumentException with a message from StringTable5.
            throw new System.ArgumentException(StringTable5.Lookup(-844357055));
        }
        Glyph glyph;
        IFontDescriptor embeddedFont = null;
        // For a ColumnDescriptor font, glyphs come from an embedded font built from FontLookup2
        // data, selected by the node's codes rather than the character's own glyph.
        if (node.GetFont() is ColumnDescriptor)
        {
            embeddedFont = PdfObjectFactory.CreateFont(FontLookup2.Find(node.GetFont().GetDescription(), false).GetData());
        }
        double offsetX = 0d;
        double offsetY = 0d;
        // Relies on enum order: every mode from FillTextAndAddPathToClipping onward adds its
        // outlines to the returned clip path.
        bool addsToClip = this.GetTextState().GetRenderingMode() >= DraneZo.Text.TextRenderingMode.FillTextAndAddPathToClipping;
        if (addsToClip)
        {
            clipPath = BoundsFactory.CreatePath(this.Snapshot());
        }
        BrushWrapper2 brushWrapper = new BrushWrapper2(this.GetState().GetFillColor(), (double)this.GetState().GetAlpha(), (RenderedPage)this);
        try
        {
            System.Drawing.Brush brush = brushWrapper.Produce();
            PenWrapper penWrapper = new PenWrapper(this.GetState().GetStrokeColor(), (double)this.GetState().GetStrokeAlpha(), (RenderedPage)this);
            System.Drawing.Pen pen = penWrapper.Produce();
            // Requires ApplyRenderingOptions to have run; a font seen for the first time gets a
            // glyph cache sized by MaxSymbolsCacheSize.
            if (!this.glyphCache.GetItems().Contains(node.GetFont()))
            {
                this.glyphCache.Add(node.GetFont(), new MinimumCountRule<Glyph, GlyphMetrics>(this.renderingOptions.MaxSymbolsCacheSize));
            }
            LayerCompositor.BlendOptions options = new LayerCompositor.BlendOptions
            {
                Layer = this.GetPlacement(),
                Mode = this.GetBlendMode(),
                Opacity = this.GetState().GetAlpha()
            }
            ;
            // Scales glyph units by font size, with horizontal scaling as a percentage. Size 10 at
            // 50% scaling gives an x scale of 5 and a y scale of 10.
            EmitContext2 emitContext = new EmitContext2((double)this.GetTextState().GetFontSize() * this.GetTextState().GetHorizontalScaling() / 100d, 0d, 0d, (double)this.GetTextState().GetFontSize(), 0d, 0d);
            foreach (IMetricSource character in node.GetText().GetCharacters())
            {
                GraphicsPathBuilder builder = new GraphicsPathBuilder();
                System.Drawing.Drawing2D.GraphicsPath glyphPath = builder.Produce();
                glyph = character.GetFormat();
                // The character's own offset is subtracted from the running pen position before
                // the advance is added.
                emitContext.SetOffsetX((float)(offsetX - character.GetSpacing().OffsetX));
                emitContext.SetOffsetY((float)(offsetY - character.GetSpacing().OffsetY));
                if (node.IsHorizontal())
                {
                    offsetX += character.GetSpacing().AdvanceX + character.GetWordSpacing();
                }
                else
                {
                    offsetY += character.GetSpacing().AdvanceY;
                }
                if ((node.GetFlags() & TextNodeFlags.SkipEmptyGlyphs) == 0
                    || ((!(character.GetFormat() is Version2) || character.GetFormat() != Version2.GetZero()) 
					&& (!(character.GetFormat() is GlyphName) || character.GetFormat() != GlyphName.GetNotdef()))
)
                {
                    IDrawingSink sink = new MemberEmitter(new ElementAdapter(builder));
                    if (embeddedFont == null)
                    {
                        // Metrics for a glyph are looked up once per font and reused. A null glyph
                        // is emitted without cached metrics.
                        if (glyph != null)
                        {
                            var fontGlyphs = this.glyphCache.GetItems()[node.GetFont()];
                            if (!fontGlyphs.GetItems().Contains(glyph))
                            {
                                GlyphMetrics metrics = node.GetFont().AsHost().GetMetrics(glyph);
                                fontGlyphs.Add(glyph, metrics);
                            }
                            sink.EmitGlyphWithMetrics(node.GetFont(), glyph, this.glyphCache.GetItems()[node.GetFont()].GetItems()[glyph], emitContext);
                        }
                        else
                        {
                            sink.EmitGlyph(node.GetFont(), glyph, emitContext);
                        }
                    }
                    else
                    {
                        // The node code at the character's count index chooses the embedded font's
                        // glyph.
                        glyph = embeddedFont.GetEncoding().GetGlyph(node.GetCodes()[character.GetCount()]);
                        sink.EmitGlyph(embeddedFont, glyph, emitContext);
                    }
                    // The clip copy is taken after the text matrix but before the current
                    // transform and flip, so the clip path stays in user space while drawing uses
                    // device space.
                    builder.ApplyTransform(this.GetTextState().GetTextMatrix());
                    if (addsToClip)
                    {
                        clipPath.AddPath(builder.Clone());
                    }
                    builder.ApplyTransform(this.GetState().GetTransform());
                    builder.ApplyTransform(this.flipMatrix);
                    System.Drawing.Drawing2D.GraphicsPath devicePath = builder.Produce();
                    // Winding fill keeps overlapping contours within one glyph from leaving holes.
                    devicePath.FillMode = System.Drawing.Drawing2D.FillMode.Winding;
                    System.Drawing.RectangleF bounds = devicePath.GetBounds();
                    // One region per glyph; each continue below still passes through the finally
                    // block, which closes it.
                    this.compositor.BeginRegion(bounds, true, false, false);
                    try
                    {
                        switch (this.GetTextState().GetRenderingMode())
                        {
                            case DraneZo.Text.TextRenderingMode.FillText:
                                if (this.GetState().GetFillColor() is PatternPaint)
                                {
                                    OutlineRenderer renderer = (OutlineRenderer)brushWrapper.GetTexture();
                                    renderer.SetTarget(this.compositor.GetGraphicsFor(this.GetBlendMode()), devicePath);
                                    renderer.Begin();
                                }
                                else
                                {
                                    this.compositor.GetGraphicsFor(this.GetBlendMode()).FillPath(brush, glyphPath);
                                }
                                continue;
                            case DraneZo.Text.TextRenderingMode.StrokeText:
                                this.compositor.GetGraphicsFor(this.GetBlendMode()).DrawPath(pen, glyphPath);
                                continue;
                            case DraneZo.Text.TextRenderingMode.FillThenStrokeText:
                                this.compositor.GetGraphicsFor(this.GetBlendMode()).FillPath(brush, glyphPath);
                                this.compositor.GetGraphicsFor(this.GetBlendMode()).DrawPath(pen, glyphPath);
                                continue;
                            case DraneZo.Text.TextRenderingMode.FillTextAndAddPathToClipping:
                                this.compositor.GetGraphicsFor(this.GetBlendMode()).FillPath(brush, glyphPath);
                                continue;
                            case DraneZo.Text.TextRenderingMode.StrokeTextAndAddPathToClipping:
                                this.compositor.GetGraphicsFor(this.GetBlendMode()).DrawPath(pen, glyphPath);
                                continue;
                            case DraneZo.Text.TextRenderingMode.FillThenStrokeTextAndAddPathToClipping:
                                this.compositor.GetGraphicsFor(this.GetBlendMode()).FillPath(brush, glyphPath);
                                this.compositor.GetGraphicsFor(this.GetBlendMode()).DrawPath(pen, glyphPath);
                                continue;
                            default:
                                throw new System.ArgumentOutOfRangeException();
                            // Invisible and clip-only modes draw nothing, but the region is still
                            // opened and closed.
                            case DraneZo.Text.TextRenderingMode.Invisible:
                            case DraneZo.Text.TextRenderingMode.AddPathToClipping:
                                continue;
                        }
                    }
                    finally
                    {
                        this.compositor.EndRegion(options);
                    }
                }
            }
        }
        finally
        {
            ((System.IDisposable)brushWrapper).Dispose();
        }
    }

    public void CreateTextBrushNode(IDocumentNode2 node, out IPathContext clipPath)
    {
        clipPath = null;
        if (node.GetFont() == null)
        {
            throw new System.ArgumentException(StringTable5.Lookup(-844357055));
        }
        System.Drawing.Drawing2D.GraphicsPath textPath;
        IFontDescriptor embeddedFont = null;
        if (node.GetFont() is ColumnDescriptor)
        {
            embeddedFont = PdfObjectFactory.CreateFont(FontLookup2.Find(node.GetFont().GetDescription(), false).GetData());
        }
        double offsetX = 0d;
        double offsetY = 0d;
        // The brush session is disposed in the outer finally whatever mode is drawn.
        ISessionHolder session = BoundsFactory.CreateBrush(this.GetState().GetFillColor(), (double)this.GetState().GetAlpha(), this.Snapshot(), (RenderedPage)this);
        try
        {
            System.Drawing.Brush brush = ((BrushWrapper2)session).Produce();
            System.Drawing.Pen pen = ((PenWrapper)BoundsFactory.CreatePen(this.GetState().GetStrokeColor(), this.GetState().GetStrokeAlpha(), this.Snapshot(), this)).Produce();
            // Unlike DrawGlyphPaths, the clip path is always created and every drawn glyph is
            // added to it. It is returned in text space, before the text matrix.
            clipPath = BoundsFactory.CreatePath(this.Snapshot());
            System.Collections.Generic.IEnumerator<IMetricSource> characters = node.GetText().GetCharacters().GetEnumerator();
            Glyph glyph;
            IBox position;
            EmitContext2 emitContext;
            IDrawingSink sink;
            try
            {
                while (characters.MoveNext())
                {
                    IMetricSource character = characters.Current;
                    IPathContext glyphPath = BoundsFactory.CreatePath(this.Snapshot());
                    glyph = character.GetFormat();
                    position = BoundsFactory.CreateBox(this.Snapshot(), (float)(offsetX - character.GetSpacing().OffsetX), (float)(offsetY - character.GetSpacing().OffsetY));
                    if (node.IsHorizontal())
                    {
                        offsetX += character.GetSpacing().AdvanceX + character.GetWordSpacing();
                    }
                    else
                    {
                        offsetY += character.GetSpacing().AdvanceY;
                    }
                    if ((node.GetFlags() & TextNodeFlags.SkipEmptyGlyphs) == 0
                        || ((!(character.GetFormat() is Version2) || character.GetFormat() != Version2.GetZero()) 
                     && (!(character.GetFormat() is GlyphName) || character.GetFormat() != GlyphName.GetNotdef()))
    )
                    {
                        // The glyph's position goes into the emit context as its translation, so
                        // each outline is built already in place.
                        emitContext = new EmitContext2((double)this.GetTextState().GetFontSize() * this.GetTextState().GetHorizontalScaling() / 100d, 0d, 0d, (double)this.GetTextState().GetFontSize(), (double)position.GetWidth(), (double)position.GetHeight());
                        sink = new MemberEmitter(new ElementAdapter(glyphPath));
                        if (embeddedFont == null)
                        {
                            sink.EmitGlyph(node.GetFont(), glyph, emitContext);
                        }
                        else
                        {
                            glyph = embeddedFont.GetEncoding().GetGlyph(node.GetCodes()[character.GetCount()]);
                            sink.EmitGlyph(embeddedFont, glyph, emitContext);
                        }
                        clipPath.AddPath(glyphPath.Clone());
                    }
                }
            }
            finally
            {
                // The character enumerator is disposed even if glyph emission throws.
                if (characters != null)
                {
                    characters.Dispose();
                }
            }
            System.Drawing.Drawing2D.GraphicsPath devicePath;
            // All glyphs are combined first and drawn in one pass. A transformed clone gives the
            // device-space path used for the region bounds and for pattern fills.
            IPathContext transformed = clipPath.Clone();
            textPath = ((GraphicsPathBuilder)transformed).Produce();
            transformed.ApplyTransform(this.GetTextState().GetTextMatrix());
            transformed.ApplyTransform(this.GetState().GetTransform());
            transformed.ApplyTransform(this.flipMatrix);
            var identity = new System.Drawing.Drawing2D.Matrix();
            devicePath = ((GraphicsPathBuilder)transformed).Produce();
            System.Drawing.RectangleF bounds = devicePath.GetBounds();
            this.compositor.BeginRegion(bounds, true, false, false);
            var previousTransform = this.compositor.GetGraphicsFor(this.GetBlendMode()).Transform;
            try
            {
                // The graphics transform is set to identity for this draw; the finally block puts
                // back the previous one.
                this.compositor.GetGraphicsFor(this.GetBlendMode()).Transform = identity;
                switch (this.GetTextState().GetRenderingMode())
                {
                    case DraneZo.Text.TextRenderingMode.FillText:
                        
							if (this.GetState().GetFillColor() is PatternPaint)
                        {
                            OutlineRenderer renderer = (OutlineRenderer)((BrushWrapper2)session).GetTexture();
                            renderer.SetTarget(this.compositor.GetGraphicsFor(this.GetBlendMode()), devicePath);
                            renderer.Begin();
                        }
                        else
                        {
                            this.compositor.GetGraphicsFor(this.GetBlendMode()).FillPath(brush, textPath);
                        }
                        // Returning from inside try still runs the finally block, which restores
                        // the transform and closes the region.
                        return;
                    case DraneZo.Text.TextRenderingMode.StrokeText:
                        this.compositor.GetGraphicsFor(this.GetBlendMode()).DrawPath(pen, textPath);
                        return;
                    case DraneZo.Text.TextRenderingMode.FillThenStrokeText:
                        this.compositor.GetGraphicsFor(this.GetBlendMode()).FillPath(brush, textPath);
                        this.compositor.GetGraphicsFor(this.GetBlendMode()).DrawPath(pen, textPath);
                        return;
                    case DraneZo.Text.TextRenderingMode.FillTextAndAddPathToClipping:
                        this.compositor.GetGraphicsFor(this.GetBlendMode()).FillPath(brush, textPath);
                        return;
                    case DraneZo.Text.TextRenderingMode.StrokeTextAndAddPathToClipping:
                        this.compositor.GetGraphicsFor(this.GetBlendMode()).DrawPath(pen, textPath);
                        return;
                    case DraneZo.Text.TextRenderingMode.FillThenStrokeTextAndAddPathToClipping:
                        this.compositor.GetGraphicsFor(this.GetBlendMode()).FillPath(brush, textPath);
                        this.compositor.GetGraphicsFor(this.GetBlendMode()).DrawPath(pen, textPath);
                        return;
                    default:
                        throw new System.ArgumentOutOfRangeException();
                    case DraneZo.Text.TextRenderingMode.Invisible:
                    case DraneZo.Text.TextRenderingMode.AddPathToClipping:
                        return;
                }
            }
            finally
            {
                this.compositor.GetGraphicsFor(this.GetBlendMode()).Transform = previousTransform;
                LayerCompositor.BlendOptions options = new LayerCompositor.BlendOptions
                {
                    Layer = this.GetPlacement(),
                    Mode = this.GetBlendMode(),
                    Opacity = this.GetState().GetAlpha()
                }
                ;
                this.compositor.EndRegion(options);
            }
        }
        finally
        {
            if (session != null)
            {
                session.Dispose();
            }
        }
    }

    private System.Drawing.FontStyle GetFontStyle(IFontDescriptor font)
    {
        // Maps the Bold and Italic flags separately; a font with both gets Bold | Italic.
        System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
        if ((font.GetFlags() & ColumnFlags.Bold) == ColumnFlags.Bold)
        {
            style |= System.Drawing.FontStyle.Bold;
        }
        if ((font.GetFlags() & ColumnFlags.Italic) == ColumnFlags.Italic)
        {
            style |= System.Drawing.FontStyle.Italic;
        }
        return style;
    }

    internal static System.Drawing.Drawing2D.LineCap ToLineCap(LineCap3 cap)
    {
        // Butt maps to Flat, round to Round and projecting to Square; any unlisted value also
        // gives Square.
        switch (cap)
        {
            default:
                return System.Drawing.Drawing2D.LineCap.Square;
            case LineCap3.ButtCap:
                return System.Drawing.Drawing2D.LineCap.Flat;
            case LineCap3.RoundCap:
                return System.Drawing.Drawing2D.LineCap.Round;
            case LineCap3.ProjectingSquareEndCap:
                return System.Drawing.Drawing2D.LineCap.Square;
        }
    }

    internal static System.Drawing.Drawing2D.LineJoin ToLineJoin(LineJoinKind join)
    {
        // Unlisted join kinds fall back to Miter, the same as MiterJoin.
        switch (join)
        {
            default:
                return System.Drawing.Drawing2D.LineJoin.Miter;
            case LineJoinKind.BevelJoin:
                return System.Drawing.Drawing2D.LineJoin.Bevel;
            case LineJoinKind.MiterJoin:
                return System.Drawing.Drawing2D.LineJoin.Miter;
            case LineJoinKind.RoundJoin:
                return System.Drawing.Drawing2D.LineJoin.Round;
        }
    }

    internal static System.Drawing.Drawing2D.DashCap ToDashCap(LineCap3 cap)
    {
        // GDI+ DashCap has no square shape, so projecting caps and unlisted values get Flat; only
        // round caps give Round.
        switch (cap)
        {
            default:
                return System.Drawing.Drawing2D.DashCap.Flat;
            case LineCap3.ButtCap:
                return System.Drawing.Drawing2D.DashCap.Flat;
            case LineCap3.RoundCap:
                return System.Drawing.Drawing2D.DashCap.Round;
            case LineCap3.ProjectingSquareEndCap:
                return System.Drawing.Drawing2D.DashCap.Flat;
        }
    }

    private System.Drawing.Drawing2D.GraphicsPath FixDegenerateSegments(System.Drawing.Drawing2D.GraphicsPath path)
    {
        System.Drawing.PointF[] points;
        byte[] types;
        bool changed = false;
        // Point type 0 starts a subpath, and type exactly 1 is a plain line point without close or
        // marker bits. PathPoints and PathTypes return copies, so edits need a new path.
        if (path.PathData.Points.Length != 0)
        {
            points = path.PathPoints;
            types = path.PathTypes;
            int startIndex;
            System.Drawing.PointF start = new System.Drawing.PointF(0f, 0f);
            startIndex = -1;
            int index;
            for (index = 0; index < types.Length; index++)
            {
                if (types[index] == 0)
                {
                    startIndex = index;
                    start = points[index];
                }
                else if (types[index] == 1 && index == startIndex + 1 && points[index].X == start.X && points[index].Y == start.Y)
                {
                    // A line point right after its start point and equal to it is moved by 0.05 in
                    // x and y. For example, start (10,10) and next (10,10) give (10.05,10.05).
                    points[index] = new System.Drawing.PointF((float)(points[index].X + 0.05), (float)(points[index].Y + 0.05));
                    changed = true;
                }
            }
            if (changed)
            {
                // A new path is built only when a point moved; otherwise the caller's path is
                // returned unchanged.
                path = new System.Drawing.Drawing2D.GraphicsPath(points, types);
            }
        }
        return path;
    }

    private static void ThrowOutOfMemory(System.OutOfMemoryException exception)
    {
        System.OutOfMemoryException inner = exception;
        // Wraps the GDI+ exception so callers catch one rendering-specific type.
        throw new RenderingOutOfMemoryException(inner);
    }

    public override void PopState()
    {
        base.PopState();
        // Guards against popping an empty matrix stack.
        if (this.GetMatrixStack().Count > 0)
        {
            this.GetMatrixStack().Pop();
        }
    }

    private LayerCompositor.BlendMode2 GetBlendMode()
    {
        // The state's blend mode is cast directly to the compositor's enum, so the two enums must
        // share numeric values.
        return (LayerCompositor.BlendMode2)this.GetState().GetBlendMode();
    }

    private void StoreGroupBitmap(LayerCompositor.LayerSource source, INullableFlags group)
    {
        // Only a TransparencyGroup with a live source gets the layer bitmap; other groups are left
        // alone.
        if (source == null)
        {
            return;
        }
        TransparencyGroup transparencyGroup = group as TransparencyGroup;
        if (transparencyGroup == null)
        {
            return;
        }
        transparencyGroup.SetBitmap(source.GetBitmap());
    }

    private LayerCompositor.PlacementKind GetPlacement()
    {
        // With no state, placement defaults to Normal.
        if (this.GetState() == null)
        {
            return LayerCompositor.PlacementKind.Normal;
        }
        return this.GetPlacement(this.GetState().GetFillColorSpace());
    }

    private LayerCompositor.PlacementKind GetPlacement(IBufferOperations colorSpace)
    {
        // CMYK placement is used when the color space is CMYK itself or an IMatrixSource whose
        // base space is CMYK; only one level is checked.
        LayerCompositor.PlacementKind placement = LayerCompositor.PlacementKind.Normal;
        if (colorSpace is CmykTransform)
        {
            placement = LayerCompositor.PlacementKind.Cmyk;
        }
        else if (colorSpace is IMatrixSource && ((IMatrixSource)colorSpace).GetBaseSpace() is CmykTransform)
        {
            placement = LayerCompositor.PlacementKind.Cmyk;
        }
        return placement;
    }

    private LayerCompositor.LayerSource GetLayerSource(INullableFlags group)
    {
        // Returns null for a null group or a group that is not a TransparencyGroup; neither case
        // is cached.
        if (group == null)
        {
            return null;
        }
        if (layerSources.ContainsKey(group))
        {
            return layerSources[group];
        }
        TransparencyGroup transparencyGroup = group as TransparencyGroup;
        if (transparencyGroup == null)
        {
            return null;
        }
        // A new source starts from the group's stored bitmap and carries its isolated and knockout
        // flags and its matrix. It is cached until ReleaseLayerSource.
        LayerCompositor.LayerSource source = new LayerCompositor.LayerSource(transparencyGroup.GetBitmap(), transparencyGroup.IsIsolated(), transparencyGroup.IsKnockedOut(), this.GetGroupMatrix(
            transparencyGroup.GetGroup()));
        layerSources.Add(group, source);
        return source;
    }

    private void ReleaseLayerSource(INullableFlags group)
    {
        if (group != null)
        {
            // Removing a group not in the map is a no-op, so release may be called more than once.
            if (this.layerSources.ContainsKey(group))
            {
                layerSources.Remove(group);
            }
        }
    }

    private LayerCompositor.PlacementKind GetPlacement(INullableFlags group)
    {
        // Only a TransparencyGroup with a CMYK color space gets CMYK placement; every other group
        // gets Normal.
        if (group is TransparencyGroup && ((TransparencyGroup)group).GetColorSpace() is CmykTransform)
        {
            return LayerCompositor.PlacementKind.Cmyk;
        }
        return LayerCompositor.PlacementKind.Normal;
    }
}
