using DraneZo.Devices;

namespace DraneZo.Plugins;

/// <summary>
/// Provides options for conversion PDF into PNG images.
/// Output file names are constructed in the following pattern: fileName.pageNumber.extension
/// </summary>
public sealed class PngOptions : PdfToImageOptions
{
    /// <inheritdoc/>
    public override string OperationName => "pdftopng";

    /// <inheritdoc />
    internal override PageDevice CreatePageDevice()
    {
        // Zero or negative falls back to 300 DPI: 0 gives 300, and 150 stays 150.
        int resolution = OutputResolution > 0 ? OutputResolution : defaultOutputImageResolution;
        return new PngDevice(new Resolution(resolution));
    }
}
