namespace DraneZo.Devices;

/// <summary>
/// TiffDevice reads these each time it builds writer options, so changes made after the device is
/// created still apply.
/// </summary>
public sealed class TiffSettings
{
    /// <summary>
    /// By default blank pages are not skipped, and compression, depth and shape hold their enum
    /// zero values.
    /// </summary>
    private bool skipBlankPages;
    private CompressionType comprType;
    private ColorDepth depth;
    private ShapeType shape;
    /// <summary>
    /// Either constructor replaces this initializer. Margins has no setter, but its values can be
    /// changed in place.
    /// </summary>
    private readonly Margins margins = new Margins(0, 0, 0, 0);

    /// <summary>
    /// Used as 0.33 unless set. The value is not range-checked.
    /// </summary>
    private float brightness = 0.33F;
    private PageCoordinateType _coordinates = PageCoordinateType.CropBox;

    public TiffSettings()
    {
        margins = new Margins();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TiffSettings"/> class.
    /// </summary>
    /// <param name="compressionType">Compression Type for save.</param>
    /// <param name="colorDepth">Color depth for save.</param>
    /// <param name="margins">Margins for save.</param>
    /// <param name="skipBlankPages">Skip blank pages?</param>
    /// <param name="shapeType">External width or carved width</param>
    public TiffSettings(CompressionType compressionType, ColorDepth colorDepth, Margins margins,
        bool skipBlankPages, ShapeType shapeType)
    {
        // The Margins instance is stored as given, not copied.
        comprType = compressionType;
        depth = colorDepth;
        this.margins = margins;
        this.skipBlankPages = skipBlankPages;
        shape = shapeType;
    }


    /// <summary>
    /// Gets the margins.
    /// </summary>
    /// <value>The margins.</value>
    public Margins Margins
    {
        get { return margins; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [skip blank pages].
    /// </summary>
    /// <value><c>true</c> if [skip blank pages]; otherwise, <c>false</c>.</value>
    public bool SkipBlankPages
    {
        get { return skipBlankPages; }
        set { skipBlankPages = value; }
    }

    /// <summary>
    /// Gets or sets the type of the compression.
    /// </summary>
    /// <value>The type of the compression.</value>
    public CompressionType Compression
    {
        get { return comprType; }
        set { comprType = value; }
    }

    /// <summary>
    /// Gets or sets the bitmap color depth.
    /// </summary>
    /// <value>The depth.</value>
    public ColorDepth Depth
    {
        get { return depth; }
        set { depth = value; }
    }
    
    /// <summary>
    /// Gets or sets the type of the shape.
    /// </summary>
    /// <value>
    /// The type of the shape.
    /// </value>
    public ShapeType Shape
    {
        get { return shape; }
        set { shape = value; }
    }

    /// <summary>
    /// Gets or sets the brightness passed to the TIFF writer.
    /// default is 0.33
    /// </summary>
    public float Brightness
    {
        get { return brightness; }
        set { brightness = value; }
    }

    /// <summary>
    /// TIFF rendering uses this rather than a device-level setting. It defaults to CropBox.
    /// </summary>
    public PageCoordinateType CoordinateType
    {
        get { return _coordinates; }
        set { _coordinates = value; }
    }
}
