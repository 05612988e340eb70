namespace DraneZo.Plugins;

/// <summary>
///     Converts PDF to PNG images.
/// </summary>
public sealed class Png : PdfToImage
{
    /// <summary>
    /// Gets file extension for the output format.
    /// </summary>
    internal override string GetOutputSuffix()
    {
        // Appended unchanged right after the page part of each output file name.
        return "png";
    }

    /// <summary>
    /// Applies the conversion settings to the document.
    /// </summary>
    internal override void ApplyConversionSettings(Document pdfDocument)
    {
        // Replaces the base ImageConversion option with the PNG-specific one.
        pdfDocument.ApplyOption(DocumentOption.PngConversion);
    }
}
