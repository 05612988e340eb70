/// <summary>
/// Brush settings of kind Texture that hold image bytes, a wrap mode, optional color stops, a lower
/// bound and bounds.
/// </summary>
internal sealed class TextureBrushSettings : WrappedBrushBase {
    private ArgbColor[] stops;
    private byte[] imageData;

    /// <summary>
    /// The one-argument constructor tiles the image by default.
    /// </summary>
    public TextureBrushSettings(byte[] image) : this(image, System.Drawing.Drawing2D.WrapMode.Tile) {
    }

    /// <summary>
    /// The lower bound defaults to float.MinValue and bounds start as RectangleF.Empty; these
    /// initializers run before either constructor body.
    /// </summary>
    private float lowerBound = -3.4028235e+38f;
    private System.Drawing.RectangleF bounds = System.Drawing.RectangleF.Empty;

    public TextureBrushSettings(byte[] image, System.Drawing.Drawing2D.WrapMode wrapMode) : base(FillKind.Texture) {
        SetImageData(image);
        // Each instance gets a new TransformMatrix, and stops stay null until SetStops is called.
        SetFillSettings(new TransformMatrix());
        SetWrapMode(wrapMode);
    }

    public byte[] GetImageData() {
        return imageData;
    }

    public void SetImageData(byte[] value) {
        imageData = value;
    }

    public float GetLowerBound() {
        return lowerBound;
    }

    public void SetLowerBound(float value) {
        lowerBound = value;
    }

    public ArgbColor[] GetStops() {
        return stops;
    }

    public void SetStops(ArgbColor[] value) {
        stops = value;
    }

    public System.Drawing.RectangleF GetBounds() {
        return bounds;
    }

    public void SetBounds(System.Drawing.RectangleF value) {
        bounds = value;
    }
}
