namespace DraneZo.LowCode;

/// <summary>
/// Provides pdf to image converting.
/// </summary>
public sealed class PngOptions : PdfToImageOptions
{
    /// <summary>
    /// Gets operation name.
    /// </summary>
    public override string OperationName => "pdftopng";

    /// <summary>
    /// Creates PngDevice.
    /// </summary>
    internal override DraneZo.Devices.PageDevice CreatePageDevice()
    {
        // Zero or negative values fall back to 300. For example, 0 gives 300 and 150 stays 150.
        int resolution = OutputResolution > 0
            ? OutputResolution
            : defaultOutputImageResolution;
        return new DraneZo.Devices.PngDevice(new DraneZo.Devices.Resolution(resolution));
    }
}
