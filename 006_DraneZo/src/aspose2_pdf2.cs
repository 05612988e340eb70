/// <summary>
/// Declares two NodeChain kinds that report fixed flags, a fixed list of types and a sizing kind.
/// The file also holds a loader that measures image data in points and a base class that supplies
/// point conversion and disposal. CapabilityPolicy includes FlagCapabilities in its type list,
/// while FlagCapabilities lists only TextPart and ImagePart.
/// </summary>
internal sealed class CapabilityPolicy : NodeChain, IFeatureSet, IEditTarget, IRenderStyle, System.IDisposable {
    public override bool GetStrikethrough() {
        return true;
    }
    public override bool GetOpen() {
        return true;
    }
    public override bool GetBold() {
        return true;
    }
    public override System.Type[] __nbc5697b8bffa140b93172780() {
        return new System.Type[]{typeof(TextPart), typeof(ImagePart), typeof(FlagCapabilities)};
    }
    public override ItemKind GetSizing() {
        return ItemKind.Group;
    }
}
internal sealed class FlagCapabilities : NodeChain, IRenderable2, IEditTarget, IRenderStyle, System.IDisposable {
    private bool locked;
    private bool visible;
    public override bool GetStrikethrough() {
        return true;
    }
    public override bool GetOpen() {
        return true;
    }
    public override bool GetBold() {
        return true;
    }
    public override System.Type[] __nbc5697b8bffa140b93172780() {
        return new System.Type[]{typeof(TextPart), typeof(ImagePart)};
    }
    public bool IsLocked() {
        return locked;
    }
    public void SetLocked(bool value) {
        locked = value;
    }
    public bool IsVisible() {
        return visible;
    }
    public void SetVisible2(bool value) {
        visible = value;
    }
    public override ItemKind GetSizing() {
        return ItemKind.GroupItem;
    }
}
internal sealed class FontMetricsLoader : FontLoaderBase {
    public FontMetricsLoader(byte[] data, int dpi, IGraphicsCanvas canvas) {
        // The size is always computed at 96 dpi, so an image 192 pixels wide becomes 192 * 72 / 96
        // = 144 points.
        dpi = 96;
        System.Drawing.SizeF size = default(System.Drawing.SizeF);
        FontMeasurement measurement;
        using (IRenderContext2 context = canvas.LoadImage(data)) {
            size = new System.Drawing.SizeF(ToPoints(context.GetWidth(), dpi), ToPoints(context.GetHeight(), dpi));
            measurement = context.GetState();
        }
        // The context is already disposed here, so only the size and state read from it are passed
        // on, with the same byte array wrapped lazily.
        filz(new System.Lazy<byte[]>(() => data), measurement, size, dpi, dpi);
    }
}
internal class UnitConverter : ScalingBase, System.IDisposable {
    protected float ToPoints(float value, int dpi) {
        // Converts at 72 points per inch. A dpi of 0 gives infinity or NaN rather than an
        // exception, because the division is done in float.
        return value * 72f / dpi;
    }
    protected virtual void ReleaseResources(bool disposing) {
    }
    public void Dispose() {
        ReleaseResources(true);
        System.GC.SuppressFinalize(this);
    }
}
