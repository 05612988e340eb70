/// <summary>
/// Holds the settings for one conversion in private fields reached through Get/Set pairs, and no
/// setter validates its value. The defaults are Lzw, zero margins on all four sides, auto-size off,
/// zoom 0.33 and CropBox. GetFormatSize turns the chosen color format into a bit depth.
/// </summary>
internal sealed class ConversionOptions2
{
    private CompressionType2 mode = CompressionType2.Lzw;

    /// <summary>
    /// Neither this field nor the compression field has an initializer, so after the parameterless
    /// constructor each holds its enum's zero value.
    /// </summary>
    private ColorMode format;

    private Margins7 box = new Margins7(0.0, 0.0, 0.0, 0.0);

    private bool autoSize = false;

    private Orientation compression;

    private float zoom = 0.33f;

    private DraneZo.PageCoordinateType coordinateType = DraneZo.PageCoordinateType.CropBox;

    public ConversionOptions2()
    {
    }

    /// <summary>
    /// Zoom and coordinate type are not parameters here, so they keep 0.33 and CropBox unless
    /// SetZoom or SetCoordinateType is called afterwards.
    /// </summary>
    public ConversionOptions2(CompressionType2 f, ColorMode c, Margins7 rect, bool c2, Orientation lineEnd)
    {
        SetMode(f);
        SetFormat(c);
        SetBox(rect);
        SetAutoSize(c2);
        SetCompression(lineEnd);
    }

    public CompressionType2 GetMode()
    {
        return mode;
    }

    public void SetMode(CompressionType2 value)
    {
        mode = value;
    }

    public ColorMode GetFormat()
    {
        return format;
    }

    public void SetFormat(ColorMode value)
    {
        format = value;
    }

    public Margins7 GetBox()
    {
        return box;
    }

    public void SetBox(Margins7 value)
    {
        box = value;
    }

    public bool IsAutoSize()
    {
        return autoSize;
    }

    public void SetAutoSize(bool value)
    {
        autoSize = value;
    }

    public Orientation GetCompression()
    {
        return compression;
    }

    public void SetCompression(Orientation value)
    {
        compression = value;
    }

    public float GetZoom()
    {
        return zoom;
    }

    public void SetZoom(float value)
    {
        zoom = value;
    }

    public DraneZo.PageCoordinateType GetCoordinateType()
    {
        return coordinateType;
    }

    public void SetCoordinateType(DraneZo.PageCoordinateType value)
    {
        coordinateType = value;
    }

    /// <summary>
    /// Maps the format to bits per pixel, so Format24bpp gives 24 and Format1bppIndexed gives 1.
    /// Any value outside these five throws PdfException.
    /// </summary>
    internal long GetFormatSize()
    {
        return GetFormat() switch
        {
            ColorMode.Format4bppIndexed => 4,
            ColorMode.Format8bppIndexed => 8,
            ColorMode.Format1bppIndexed => 1,
            ColorMode.Format24bpp => 24,
            ColorMode.Format32bpp => 32,
            _ => throw new DraneZo.PdfException(StringDecoder2.GetString(1581115999)),
        };
    }
}
