using System.Drawing.Printing;
using DraneZo.Devices;

namespace DraneZo.LowCode;

/// <summary>
/// Represents the TIFF conversion options.
/// </summary>
public sealed class TiffOptions : PdfToImageOptions
{
    /// <summary>
    /// One settings object shared by every device this options instance creates, so property
    /// changes affect later exports.
    /// </summary>
    private readonly TiffSettings TiffDefaultOutputSettings = new TiffSettings();

    private bool _saveAsMultiPageTiff;

    /// <summary>
    /// Creates new instance of <see cref="TiffOptions" />.
    /// </summary>
    /// <returns>.</returns>
    public TiffOptions()
    {
    }

    ///<inheritdoc />
    public override string OperationName => nameof(Operation.ExportTiff);

    internal override bool IsMultiPageTiff() => SaveAsMultiPageTiff;
    internal override PageDevice CreatePageDevice()
    {
        // A resolution of zero or below falls back to the default.
        Resolution res = new Resolution(OutputResolution > 0 ? OutputResolution : defaultOutputImageResolution);
        return new TiffDevice(res, TiffDefaultOutputSettings);
    }

    /// <summary>
    /// Gets or sets a value indicating whether all pages are saved into one multi-page TIFF.
    /// </summary>
    public bool SaveAsMultiPageTiff
    {
        get => _saveAsMultiPageTiff;
        set => _saveAsMultiPageTiff = value;
    }

    /// <summary>
    /// Represents the TiffSettings.Compression property.
    /// </summary>
    public CompressionType Compression
    {
        get => TiffDefaultOutputSettings.Compression;
        set => TiffDefaultOutputSettings.Compression = value;
    }

    /// <summary>
    /// Represents the TiffSettings.Depth property.
    /// </summary>
    public ColorDepth Depth
    {
        get => TiffDefaultOutputSettings.Depth;
        set => TiffDefaultOutputSettings.Depth = value;
    }

    /// <summary>
    /// Represents the TiffSettings.Brightness property.
    /// </summary>
    public float Brightness
    {
        get => TiffDefaultOutputSettings.Brightness;
        set => TiffDefaultOutputSettings.Brightness = value;
    }

    /// <summary>
    /// Represents the TiffSettings.CoordinateType property.
    /// </summary>
    public PageCoordinateType CoordinateType
    {
        get => TiffDefaultOutputSettings.CoordinateType;
        set => TiffDefaultOutputSettings.CoordinateType = value;
    }

    /// <summary>
    /// Represents the TiffSettings.SkipBlankPages property.
    /// </summary>
    public bool SkipBlankPages
    {
        get => TiffDefaultOutputSettings.SkipBlankPages;
        set => TiffDefaultOutputSettings.SkipBlankPages = value;
    }

    /// <summary>
    /// Represents the TiffSettings.Shape property.
    /// </summary>
    public ShapeType Shape
    {
        get => TiffDefaultOutputSettings.Shape;
        set => TiffDefaultOutputSettings.Shape = value;
    }
}
