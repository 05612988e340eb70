/// <summary>
/// Brush of kind Tiling, passed to its base, that keeps an image, bounds and a TransformMatrix4
/// palette. The constructor stores its image argument directly, while SetImage throws
/// ArgumentNullException for null.
/// </summary>
internal sealed class TilingBrush : ScaledSource {
    private System.Drawing.RectangleF bounds;
    private TransformMatrix4 palette;
    private StyledElement3 image;

    public TilingBrush(StyledElement3 image) : base(BrushKind.Tiling) {
        this.image = image;
    }

    public StyledElement3 GetImage() {
        return image;
    }

    public void SetImage(StyledElement3 value) {
        if (value == null) {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1580494879));
        }
        image = value;
    }

    /// <summary>
    /// RectangleF is a struct, so until SetBounds is called this returns an all-zero rectangle.
    /// </summary>
    public System.Drawing.RectangleF GetBounds() {
        return bounds;
    }

    public void SetBounds(System.Drawing.RectangleF value) {
        bounds = value;
    }

    public TransformMatrix4 GetPalette() {
        return palette;
    }

    public void SetPalette(TransformMatrix4 value) {
        palette = value;
    }
}
