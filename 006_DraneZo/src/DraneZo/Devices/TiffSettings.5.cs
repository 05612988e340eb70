// ReSharper disable once CheckNamespace
namespace DraneZo.Devices;

/// <summary>
/// Represents settings for Tiff-image.
/// </summary>
public sealed class TiffSettings
{
    #region Fields

    /// <summary>
    /// The default constructor replaces this with another zero Margins. The five-argument
    /// constructor stores the caller's instance, so later edits to that object show up here.
    /// </summary>
    private readonly Margins _margins = new(0, 0, 0, 0);
    private bool _skipBlankPages;
    /// <summary>
    /// Compression, depth and shape default to the zero value of their enums.
    /// </summary>
    private CompressionType _compression;
    private ColorDepth _depth;
    private ShapeType _shape;
    /// <summary>
    /// Default brightness, passed unchanged to ConverterOptions.SetBrightness.
    /// </summary>
    private float _brightness = 0.33f;
    private PageCoordinateType _coordinateType = PageCoordinateType.CropBox;

    #endregion

    #region Constructors

    /// <summary>
    /// Creates instance of the <see cref="TiffSettings"/> class with default parameters.
    /// </summary>
    public TiffSettings()
    {
        this._margins = new Margins(0, 0, 0, 0);
    }

    /// <summary>
    /// Create instance of the <see cref="TiffSettings"/> class with specified settings.
    /// </summary>
    /// <param name="compressionType">Compression type for the output image.</param>
    /// <param name="colorDepth">Color depth for the output image.</param>
    /// <param name="margins">Margins for the output image.</param>
    /// <param name="skipBlankPages">Skip blank pages.</param>
    /// <param name="shapeType">Shape type.</param>
    public TiffSettings(CompressionType compressionType, ColorDepth colorDepth, Margins margins, bool skipBlankPages, ShapeType shapeType)
    {
        _compression = compressionType;
        _depth = colorDepth;
        // A null value is stored without a check and fails only when TiffDevice reads the margins.
        _margins = margins;
        // This constructor leaves brightness at 0.33 and coordinate type at CropBox.
        _skipBlankPages = skipBlankPages;
        _shape = shapeType;
    }

    #endregion

    #region Properties

    /// <summary> Gets <see cref="Margins"/> of the output image. </summary>
    public Margins Margins => _margins;

    /// <summary> Gets or sets flag that determines whether blank pages are saved in the output file. </summary>
    public bool SkipBlankPages { get => _skipBlankPages; set => _skipBlankPages = value; }
    
    /// <summary> Gets or sets compression type that is used for compression TIFF file. </summary>
    public CompressionType Compression { get => _compression; set => _compression = value; }
    
    /// <summary> Gets or sets <see cref="ColorDepth"/> of the output image. </summary>
    public ColorDepth Depth { get => _depth; set => _depth = value; }
    
    /// <summary> Gets or sets shape to scale. </summary>
    public ShapeType Shape { get => _shape; set => _shape = value; }

    /// <summary>
    /// Gets or sets brightness
    /// </summary>
    public float Brightness { get => _brightness; set => _brightness = value;  }

    /// <summary> Gets or sets type of the page coordinates. </summary>
    public PageCoordinateType CoordinateType { get => _coordinateType; set => _coordinateType = value; }

    #endregion
}
