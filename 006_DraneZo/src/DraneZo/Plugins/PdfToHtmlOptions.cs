using System.IO;

namespace DraneZo.Plugins;

/// <summary>
/// Provides options for converting PDF into HTML.
/// Acts as a simpler alias for <see cref="HtmlSaveOptions"/>.
/// </summary>
public sealed class PdfToHtmlOptions : PdfConverterOptions

{
    /// <summary>
    /// Defines output data types that can be chosen for HTML conversion.
    /// </summary>
    public enum SaveDataType
    {
        /// <summary>
        /// Output is saved as HTML file with separate resources
        /// </summary>
        FileWithExternalResources,
        /// <summary>
        /// Output is saved as HTML file with embedded resources
        /// </summary>
        FileWithEmbeddedResources,
        /// <summary>
        /// Output is saved as HTML with embedded resources
        /// </summary>
        StreamWithEmbeddedResources
    }

    private readonly HtmlSaveOptions _htmlSaveOptions;

    private readonly SaveDataType _outputDataType;

    /// <summary>
    /// Initializes a new instance of the <see cref="PdfToHtmlOptions"/> class with default configuration values settings.
    /// </summary>
    public PdfToHtmlOptions()
    {
        _htmlSaveOptions = new HtmlSaveOptions();
        _outputDataType = SaveDataType.FileWithExternalResources;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PdfToHtmlOptions"/> class with specified output HTML type.
    /// </summary>
    /// <param name="outputDataType">
    /// A <see cref="SaveDataType"/> value specifying the output data type (e.g. as file, file with embedded resources, or stream).
    /// </param>
    public PdfToHtmlOptions(SaveDataType outputDataType)
    {
        _htmlSaveOptions = new HtmlSaveOptions();
        _outputDataType = outputDataType;
        // Only the two embedded-resource types change the save options. FileWithExternalResources
        // keeps the HtmlSaveOptions defaults, the same as the parameterless constructor.
        switch (outputDataType)
        {
            case SaveDataType.FileWithEmbeddedResources:
                _htmlSaveOptions.PartsEmbeddingMode = HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml;
                _htmlSaveOptions.RasterImagesSavingMode = HtmlSaveOptions.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground;
                break;
            case SaveDataType.StreamWithEmbeddedResources:
                _htmlSaveOptions.RasterImagesSavingMode = HtmlSaveOptions.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground;
                _htmlSaveOptions.FontSavingMode = HtmlSaveOptions.FontSavingModes.AlwaysSaveAsWOFF;
                _htmlSaveOptions.PartsEmbeddingMode = HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml;
                _htmlSaveOptions.HtmlMarkupGenerationMode = HtmlSaveOptions.HtmlMarkupGenerationModes.WriteAllHtml;
                // Stream output forces WOFF fonts, full-HTML markup and embedded parts, and sends
                // each page's markup to HtmlOutputStream instead of writing files.
                _htmlSaveOptions.CustomHtmlSavingStrategy = GetHtmlStrategyForStreamOutput;
                break;
        }
    }

    /// <summary>
    /// Static, so markup from every stream-type conversion in the process is appended to this same
    /// stream.
    /// </summary>
    internal static Stream HtmlOutputStream = new MemoryStream();

    /// <summary>
    /// Called for each page's markup. It reads as many bytes as the content stream's Length and
    /// appends them to HtmlOutputStream in call order.
    /// </summary>
    private static void GetHtmlStrategyForStreamOutput(HtmlSaveOptions.HtmlPageMarkupSavingInfo pageMarkupInfo)
    {
        var bufferFromStream = new byte[pageMarkupInfo.ContentStream.Length];
        pageMarkupInfo.ContentStream.Read(bufferFromStream, 0, bufferFromStream.Length);
        HtmlOutputStream.Write(bufferFromStream, 0, bufferFromStream.Length);
    }

    /// <summary>
    /// Returns the live instance, not a copy, so a caller's changes apply to later conversions with
    /// these options.
    /// </summary>
    internal HtmlSaveOptions GetHtmlSaveOptions()
    {
        return _htmlSaveOptions;
    }

    /// <inheritdoc/>
    public override string OperationName => "pdftohtml";

    /// <summary>
    /// <see cref="SaveDataType"/> property specifying the output HTML type.
    /// </summary>
    public SaveDataType OutputDataType => _outputDataType;
}
