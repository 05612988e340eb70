using DraneZo.Devices;

namespace DraneZo.LowCode;

/// <summary>
/// Represents PDF to TIFF converter options
/// </summary>
public sealed class TiffOptions : PdfToImageOptions
{
    /// <summary>
    /// Defaults to false unless SaveAsMultiPageTiff is set.
    /// </summary>
    private bool _tiffMultiPage;
    /// <summary>
    /// Compression, Depth, Brightness, CoordinateType, SkipBlankPages and Shape all read and write
    /// this one object, which every created device receives.
    /// </summary>
    private readonly Devices.TiffSettings _tiffSettings = new Devices.TiffSettings();

    /// <summary>
    /// Initializes a new instance of the <see cref="TiffOptions"/> class
    /// </summary>
    public TiffOptions()
    {
    }

    /// <inheritdoc/>
    public override string OperationName => "Tiff";

    internal override bool UsesMultiPageTiff() => SaveAsMultiPageTiff;

    internal override PageDevice CreatePageDevice()
    {
        // A zero or negative OutputResolution falls back to the default, so 0 and -1 both use
        // defaultOutputImageResolution.
        Resolution resolution = new Resolution(OutputResolution > 0 ? OutputResolution : defaultOutputImageResolution);

        TiffDevice tiffDevice = new TiffDevice(resolution, _tiffSettings);

        return tiffDevice;
    }

    /// <summary>
    /// Gets or sets a value indicating whether to save the result as a single TIFF image (multi-page TIFF)
    /// </summary>
    public bool SaveAsMultiPageTiff
    {
        get { return _tiffMultiPage; }
        set { _tiffMultiPage = value; }
    }

    /// <summary>
    /// Gets or sets a <see cref="CompressionType"/> to a Tiff file
    /// </summary>
    public CompressionType Compression
    {
        set { _tiffSettings.Compression = value; }
        get { return _tiffSettings.Compression; }
    }

    /// <summary>
    /// Gets or sets a <see cref="ColorDepth"/> to a Tiff file
    /// </summary>
    public ColorDepth Depth
    {
        set { _tiffSettings.Depth = value; }
        get { return _tiffSettings.Depth; }
    }

    /// <summary>
    /// Gets or sets a brightness to a Tiff file
    /// </summary>
    public float Brightness
    {
        set { _tiffSettings.Brightness = value; }
        get { return _tiffSettings.Brightness; }
    }

    /// <summary>
    /// Gets or sets a <see cref="PageCoordinateType"/> to a Tiff file
    /// </summary>
    public PageCoordinateType CoordinateType
    {
        set { _tiffSettings.CoordinateType = value; }
        get { return _tiffSettings.CoordinateType; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether to skip blank pages
    /// </summary>
    public bool SkipBlankPages
    {
        set { _tiffSettings.SkipBlankPages = value; }
        get { return _tiffSettings.SkipBlankPages; }
    }

    /// <summary>
    /// Gets or sets a <see cref="ShapeType"/> to a Tiff file
    /// </summary>
    public ShapeType Shape
    {
        set { _tiffSettings.Shape = value; }
        get { return _tiffSettings.Shape; }
    }
}
