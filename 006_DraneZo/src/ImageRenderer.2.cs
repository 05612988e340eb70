/// <summary>
/// Brush that turns loaded bytes into an image. Render asks the loader for data keyed by the source
/// and falls back to a ContextBinding over ColorValue6.gped when none comes back. Otherwise it
/// builds an ImageAsset, passes it to the rasterizer, sizes and renders it from the decoded image
/// info, and rotates it when enabled. Loader, bounds, renderer and rasterizer are each created by
/// their getters on first use. Clone copies the flags and the enabled switch and clones bounds,
/// renderer and loader; the rasterizer is not copied, so a clone gets the default one.
/// </summary>
internal sealed class ImageRenderer : BrushValue {
    private PathData3 loader;
    private INodeBuilder renderer;
    private uint flags;
    private bool enabled;
    private IRenderer2 rasterizer;
    private Margins5 bounds = new Margins5();
    public override BrushBase3 Render(BoundsSource source) {
        // GetLoader creates a loader on first use, so this call never starts from a null loader.
        byte[] data = GetLoader().gnic(source.akln());
        if (data == null) {
            return new ContextBinding(ColorValue6.gped);
        }
        ImageAsset image = new ImageAsset(data);
        GetRasterizer().Render(image, source, GetLoader().gnij());
        ApplyImage(image, source, data);
        ApplyRotation(image, source);
        return image;
    }
    public override void Reset(IStyleBuilder builder) {
    }
    public override BrushValue Clone() {
        ImageRenderer copy = new ImageRenderer();
        copy.SetFlags(GetFlags());
        copy.SetEnabled(IsEnabled());
        if (bounds != null) {
            copy.SetBounds(bounds.Clone());
        }
        if (renderer != null) {
            copy.SetRenderer(renderer.Clone());
        }
        if (loader != null) {
            copy.SetLoader(loader.gnib());
        }
        return copy;
    }
    public override ColorValue6 GetMode(BoundsSource source) {
        return ColorValue6.goyz;
    }
    private void ApplyImage(ImageAsset image, BoundsSource source, byte[] data) {
        ImageData2 info = ImageCodec.ReadInfo(data);
        info = ApplyFlags(info);
        // The area is the decoded width by height placed at the origin and then adjusted by the
        // bounds; a 640 by 480 image starts as RectangleF(0, 0, 640, 480) before Apply.
        image.elsr(GetBounds().Apply(new System.Drawing.RectangleF(0, 0, info.dvjj(), info.dvjk())));
        GetRenderer().Render(image, source, info);
    }
    private ImageData2 ApplyFlags(ImageData2 info) {
        // Flags of 0 keep the decoded info unchanged; any other value rebuilds it from its first
        // four parts, with the flags passed for both remaining parameters.
        if (GetFlags() == 0u) {
            return info;
        }
        return ImageData2.dvjd(info.dvjf(), info.dvjg(), info.dvjh(), info.dvji(), GetFlags(), GetFlags());
    }
    private void ApplyRotation(ImageAsset image, BoundsSource source) {
        if (!IsEnabled()) {
            return;
        }
        // The pivot is half the source area's width and height measured from the origin, not
        // offset by the area's X and Y; a 200 by 100 area gives the point (100, 50).
        System.Drawing.RectangleF area = source.akls();
        float centerX = area.Width / 2;
        System.Drawing.RectangleF areaAgain = source.akls();
        System.Drawing.PointF center = new System.Drawing.PointF(centerX, areaAgain.Height / 2);
        TransformMatrix2 matrix = GeometryHelper3.bxhi(source, center);
        image.asnr().ceyc(matrix, System.Drawing.Drawing2D.MatrixOrder.Append);
    }
    public PathData3 GetLoader() {
        if (loader == null) {
            loader = new PathData3();
        }
        return loader;
    }
    public void SetLoader(PathData3 value) {
        loader = value;
    }
    public uint GetFlags() {
        return flags;
    }
    public void SetFlags(uint value) {
        flags = value;
    }
    public bool IsEnabled() {
        return enabled;
    }
    public void SetEnabled(bool value) {
        enabled = value;
    }
    public Margins5 GetBounds() {
        if (bounds == null) {
            bounds = new Margins5();
        }
        return bounds;
    }
    public void SetBounds(Margins5 value) {
        bounds = value;
    }
    public INodeBuilder GetRenderer() {
        if (renderer == null) {
            renderer = new ClampedTransformPaint();
        }
        return renderer;
    }
    public void SetRenderer(INodeBuilder value) {
        renderer = value;
    }
    internal IRenderer2 GetRasterizer() {
        if (rasterizer == null) {
            rasterizer = new GradientFillWriter();
        }
        return rasterizer;
    }
    internal void SetRasterizer(IRenderer2 value) {
        rasterizer = value;
    }
}
