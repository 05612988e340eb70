/*
 * Draws vector paths, fills, clips and images onto a System.Drawing Graphics that comes from a
 * page renderer chosen at construction by the output image kind. MoveTo, LineTo, CurveTo and
 * AddRectangle build geometry in the shared path builder. CloseFigure strokes it, SetFillMode
 * fills it, ClipWithMode fills then strokes it, and FillWithMode intersects the clip with it; each
 * of these then resets the builder. BeginPath and ClosePath save and restore the Graphics state
 * through a stack, so they must be called in pairs. The nested TransformState keeps the current
 * matrix and copies it into its owner's Graphics whenever it changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

/// <summary> Used for rendering paths</summary>
[System.Runtime.InteropServices.ComVisible(true)]
internal partial class PathRenderer : ContentRenderer<PathRenderer.TransformState, DocumentSource2>
{
    /// <summary>
    /// BeginPath pushes one token here and ClosePath pops it. A ClosePath with no matching
    /// BeginPath makes Stack.Pop throw InvalidOperationException. Flush clears any tokens still
    /// left.
    /// </summary>
    private readonly Stack<GraphicsState> stateStack = new Stack<GraphicsState>();

    /// <summary>
    /// Holds the geometry of the current path until a stroke, fill or clip consumes it and calls
    /// Reset.
    /// </summary>
    private readonly PathBuilder3 pathBuilder = new PathBuilder3();

    /// <summary>
    /// Set in Initialize to a copy of the generic typographic format, with trailing spaces counted
    /// when text is measured.
    /// </summary>
    private StringFormat stringFormat;

    /// <summary>
    /// SaveState disposes this and sets it to null once the accessor reports the renderer as
    /// initialized.
    /// </summary>
    private DisposableResource resource;

    /// <summary>
    /// Turns a paint description into a GDI+ brush. Initialize points it at cojw, and
    /// RendererAccessors.SetBrushFactory can replace it.
    /// </summary>
    private Func<BrushPaint, Brush> brushFactory;

    /// <summary>
    /// Passed to ResizeHelper when the page size is applied.
    /// </summary>
    private IObjectFactory2 objectFactory;

    private IFontFactory2 fontFactory;

    private float metricA;

    private float metricB;

    private float metricC;

    /// <summary>
    /// Supplies the Graphics and the bitmap. It is created in Initialize and disposed in
    /// DisposeResources.
    /// </summary>
    private IPageRenderer2 activeRenderer;

    /// <summary> Initializes a new instance of the PathRenderer class</summary>
    public PathRenderer(DocumentSource2 a, IStreamProvider2 b)
        : base(a, b)
    {
        // Initialize reads GetContext() to choose the page renderer, so it must run after the base
        // constructor has stored the source and output.
        Initialize();
    }

    /// <summary> Initializes a new instance of the PathRenderer class</summary>
    public PathRenderer(DocumentSource2 a, string b)
        : base(a, b)
    {
        Initialize();
    }

    /// <summary> Initializes a new instance of the PathRenderer class</summary>
    public PathRenderer(DocumentSource2 a, Stream b)
        : base(a, b)
    {
        Initialize();
    }

    internal IPageRenderer2 GetActiveRenderer()
    {
        PathRenderer a = this;
        IPageRenderer2 b = a.activeRenderer;
        return b;
    }

    private void SetActiveRenderer(IPageRenderer2 a)
    {
        this.activeRenderer = a;
    }

    private void Initialize()
    {
        // The delegate, the string format and the page renderer are all set up here, so every
        // constructor leaves the instance ready to draw.
        this.brushFactory = new Func<BrushPaint, Brush>(this.cojw);
        this.stringFormat = new StringFormat(StringFormat.GenericTypographic);
        this.stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
        this.SetActiveRenderer(this.CreateRenderer());
    }

    /// <summary>
    /// Bmp, Jpeg, Gif and Png share the raster renderer and Tiff gets its own. Any other kind
    /// throws NotSupportedException, which aborts construction.
    /// </summary>
    private IPageRenderer2 CreateRenderer()
    {
        switch (this.GetContext().dcxx())
        {
            case ImageKind2.Bmp:
            case ImageKind2.Jpeg:
            case ImageKind2.Gif:
            case ImageKind2.Png:
                {
                    return new RasterRenderer(this);
                }

            case ImageKind2.Tiff:
                {
                    return new TiffRenderer(this);
                }

            default:
                throw new NotSupportedException();
        }
    }

    protected override void ResetState()
    {
        base.ResetState();
        // The base reset leaves a state with no owner. SetTransform and ApplyTransform dereference
        // the owner to reach the Graphics, so the owner is attached again here.
        this.PeekState().SetOwner(this);
    }

    public override void Flush()
    {
        // The page renderer flushes first. The saved-state stack is then cleared, so states from
        // unbalanced BeginPath calls do not reach the next page.
        this.GetActiveRenderer().__n5ab08484a57d6190a7381083();
        this.stateStack.Clear();

        base.Flush();
    }

    public override void SaveState()
    {
        if (ContentRenderer<PathRenderer.TransformState, DocumentSource2>.RendererAccessor.IsInitialized(this))
        {
            this.resource.Dispose();
            this.resource = null;
        }

        base.SaveState();
    }

    public override void BeginPath()
    {
        // The Graphics state is saved before the base call. The matching Restore in ClosePath
        // therefore also undoes any clip that FillWithMode set inside the path.
        this.stateStack.Push(this.GetGraphics().Save());
        base.BeginPath();
    }

    public override void ClosePath()
    {
        this.GetGraphics().Restore(this.stateStack.Pop());
        base.ClosePath();
    }

    public override bool __n5935b016104238fad3eddff9(Element2 a, RectangleF b)
    {
        return true;
    }

    public override void Clip(Element2 a)
    {
    }

    public override void __n19dc64de43adea898a25042e()
    {
        this.pathBuilder.CloseSubpath();
    }

    public override void MoveTo(PointF a)
    {
        this.pathBuilder.StartSubpath(a);
    }

    public override void LineTo(PointF a)
    {
        this.pathBuilder.AddLineTo(a);
    }

    public override void AddRectangle(RectangleF a)
    {
        this.pathBuilder.AddRectangle(a);
    }

    public override void CurveTo(PointF a, PointF b, PointF c)
    {
        this.pathBuilder.AddCurveTo(a, b, c);
    }

    private Pen CreatePen()
    {
        // The stroke brush comes from the state's end-cap paint, and the brush object is disposed
        // as soon as the pen has been built from it.
        Brush br = this.brushFactory.Invoke(this.PeekState().GetEndCap());
        Pen p = new Pen(br);
        br.Dispose();

        // The pen width is taken from GetMiterLimit, and the same value later scales the dash
        // offset and the custom dash entries.
        p.Width = this.PeekState().GetMiterLimit();
        p.StartCap = this.PeekState().__nacbac3b8e5cdc2a11f47a6e6();
        p.EndCap = this.PeekState().__nacbac3b8e5cdc2a11f47a6e6();
        p.LineJoin = this.PeekState().GetLineJoin();
        p.MiterLimit = this.PeekState().GetDashOffset();
        // GDI+ measures the dash offset in multiples of the pen width, so the state's value is
        // divided by the width. For example, 6 with a width of 2 gives an offset of 3.
        p.DashOffset = this.PeekState().GetWidth() / p.Width;
        p.DashStyle = this.PeekState().GetDashStyle();
        p.DashCap = StrokeStyle.StrokeStyleExtensions.GetDashCap(this.PeekState());
        if (p.DashStyle == DashStyle.Custom)
        {
            // Custom dash entries are also divided by the width, and zero entries become 1 (one
            // pen width). For example, [4, 0, 2] with a width of 2 becomes [2, 1, 1].
            p.DashPattern = this.PeekState().GetDashPattern().Select(a => a == 0f ? 1f : a / this.PeekState().GetMiterLimit()).ToArray();
        }

        return p;
    }

    private void StrokePath()
    {
        using (Pen p = this.CreatePen())
        {
            // A new pen is built for each stroke from the current state and disposed after
            // drawing.
            this.GetGraphics().DrawPath(p, this.pathBuilder.GetPath());
        }
    }

    public override void CloseFigure()
    {
        // Strokes the accumulated path, then empties the builder so the next figure starts fresh.
        this.StrokePath();
        this.pathBuilder.Reset();
    }

    private void FillCurrentPath(FillMode a)
    {
        // The fill brush comes from the state's start-cap paint. The fill mode (Alternate for
        // even-odd, Winding for nonzero) is set on the path before filling.
        using (Brush br = this.brushFactory.Invoke(this.PeekState().GetStartCap()))
        {
            this.pathBuilder.GetPath().FillMode = a;
            this.GetGraphics().FillPath(br, this.pathBuilder.GetPath());
        }
    }

    public override void SetFillMode(FillMode a)
    {
        this.FillCurrentPath(a);
        this.pathBuilder.Reset();
    }

    public override void FillWithMode(FillMode a)
    {
        // Nothing is painted here. The path becomes a region that narrows the current clip. The
        // clip stays in force until the Graphics state saved by BeginPath is restored.
        this.pathBuilder.GetPath().FillMode = a;
        GraphicsPath p = this.pathBuilder.GetPath();
        using var clipRegion = new Region(p);
        this.GetGraphics().SetClip(clipRegion, CombineMode.Intersect);
        this.pathBuilder.Reset();
    }

    public override void ClipWithMode(FillMode a)
    {
        // The fill runs before the stroke, so the outline is drawn on top of the interior.
        this.FillCurrentPath(a);
        this.StrokePath();
        this.pathBuilder.Reset();
    }

    public override void DrawTextOutline(string a, PointF b)
    {
    }

    public override void DrawImageData(byte[] a, ImageFormat2 b, RectangleF c)
    {
        MemoryStream ms = new MemoryStream(a);

        // GDI+ needs the stream to stay open while an image from Image.FromStream is in use. The
        // image is used and disposed within this block.
        using (Image i = Image.FromStream(ms))
        {
            GraphicsUnit u = GraphicsUnit.Pixel;
            // The source rectangle is the whole image in pixels, so the full image is scaled into
            // the target rectangle c.
            RectangleF r = i.GetBounds(ref u);
            this.GetGraphics().DrawImage(i, c, r, u);
        }
    }

    internal Stream GetStream()
    {
        return this.GetOutputStream();
    }

    protected override string GetResourceName()
    {
        // The name is the prefix plus the lowercased image kind. For example, Png gives
        // "imageoutlinerenderer-png".
        return "imageoutlinerenderer-".ToString() + this.GetContext().dcxx().ToString().ToLowerInvariant();
    }

    protected override ContentRenderer<PathRenderer.TransformState, DocumentSource2>.RenderModeHolder __n6d5e75917533265b05bcaba8()
    {
        return this.GetActiveRenderer().__n6d5e75917533265b05bcaba8();
    }

    public virtual Graphics GetGraphics()
    {
        PathRenderer a = this;
        // Each call asks the page renderer, so the Graphics is read fresh from it every time. The
        // method is virtual and can be overridden.
        Graphics b = a.GetActiveRenderer().dwqg();
        return b;
    }

    public override void __n7a5eee88914fa72a6cecdeb2(SizeF a)
    {
        // The base class, then the page renderer, then ResizeHelper receive the new size, in that
        // order.
        base.__n7a5eee88914fa72a6cecdeb2(a);
        this.GetActiveRenderer().__n7a5eee88914fa72a6cecdeb2(a);
        ResizeHelper.cdmn<PathRenderer.TransformState, DocumentSource2>(this.objectFactory, this, a);
    }

    public override void __n9aca8d167ff1960da11add9e()
    {
        // Here the page renderer runs before the base class, the reverse of the size update above.
        this.GetActiveRenderer().__n9aca8d167ff1960da11add9e();
        base.__n9aca8d167ff1960da11add9e();
    }

    protected override void DisposeResources(bool a)
    {
        // The non-short-circuit & evaluates both operands. The page renderer is disposed and
        // cleared only when a is true.
        if (this.GetActiveRenderer() != null & a)
        {
            this.GetActiveRenderer().Dispose();
            this.SetActiveRenderer(null);
        }

        base.DisposeResources(a);
    }

    /// <summary>
    /// Used to give access to the private fields of the renderer
    /// </summary>
    internal static class RendererAccessors
    {
        /// <summary>
        /// These accessors let other code read or swap the private brush factory without making it
        /// public.
        /// </summary>
        public static Func<BrushPaint, Brush> GetBrushFactory(PathRenderer a)
        {
            PathRenderer renderer = a;
            Func<BrushPaint, Brush> brs = renderer.brushFactory;
            return brs;
        }

        public static void SetBrushFactory(PathRenderer a, Func<BrushPaint, Brush> b)
        {
            a.brushFactory = b;
        }

        /// <summary>Fetch the bitmap from the active renderer</summary>
        public static Bitmap GetBitmap(PathRenderer a)
        {
            PathRenderer b = a;
            // The bitmap belongs to the page renderer and is returned as that renderer exposes it.
            Bitmap c = b.GetActiveRenderer().dwqi();
            return c;
        }
    }

    /// <summary>storage class for transform matrix</summary>
    public sealed class TransformState : StrokeStyle
    {
        /// <summary>
        /// Null until SetTransform or the first ApplyTransform installs a matrix.
        /// </summary>
        private Matrix transform;

        private PathRenderer owner;

        /// <summary>Gets the installed transform</summary>
        public override Matrix GetTransform()
        {
            PathRenderer.TransformState a = this;
            Matrix b = a.transform;
            return b;
        }

        /// <summary>Sets the installed transform and applies it to the graphics</summary>
        public override void SetTransform(Matrix value)
        {
            // The matrix is stored even when the owner has no Graphics yet. It is copied into the
            // Graphics only when one exists.
            this.transform = value;
            if (this.GetOwner().GetGraphics() != null)
            {
                this.GetOwner().GetGraphics().Transform = value;
            }
        }

        public override void ApplyTransform(Matrix a)
        {
            // With no matrix installed, a clone of a is installed, so later in-place
            // multiplication never changes the caller's matrix.
            if (this.GetTransform() != null)
            {
                // Matrix.Multiply defaults to prepend order, so a acts before the existing
                // transform. For example, an existing scale of 2 with a translation of 5 in x maps
                // x to (x + 5) * 2.
                this.GetTransform().Multiply(a);
                if (this.GetOwner().GetGraphics() != null)
                {
                    // Graphics.Transform takes the matrix's values at the moment of assignment, so
                    // after the in-place multiply the matrix must be assigned again.
                    this.GetOwner().GetGraphics().Transform = this.transform;
                }
            }
            else
            {
                this.SetTransform(a.Clone());
            }
        }

        internal PathRenderer GetOwner()
        {
            PathRenderer.TransformState a = this;
            PathRenderer b = a.owner;
            return b;
        }

        internal void SetOwner(PathRenderer a)
        {
            this.owner = a;
        }

        public override StrokeStyle CloneStyle()
        {
            // The matrix is cloned so that the copy and the original can be transformed separately
            // without affecting each other.
            PathRenderer.TransformState a = (PathRenderer.TransformState)base.CloneStyle();
            if (this.transform != null)
            {
                a.transform = this.transform.Clone();
            }

            return a;
        }
    }
}
