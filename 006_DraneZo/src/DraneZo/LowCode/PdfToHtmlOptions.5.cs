namespace DraneZo.LowCode;

/// <summary>
/// Provides pdf to html converting functionality.
/// </summary>
public sealed class PdfToHtmlOptions : PdfConverterOptions
{
    /// <summary>
    /// Built once per instance and returned by reference from GetHtmlSaveOptions, so changes made
    /// through that method reach the converter.
    /// </summary>
    private HtmlSaveOptions saveOptions;
    private SaveDataType saveDataType;
    /// <summary>
    /// Initializes new instance of PdfToHtmlOptions class.
    /// </summary>
    public PdfToHtmlOptions()
    {
        saveOptions = new HtmlSaveOptions();
        // Resources are written as separate files beside the output, so the library defaults for
        // embedding stay untouched.
        saveDataType = SaveDataType.FileWithExternalResources;
    }

    /// <summary>
    /// Initializes new instance of PdfToHtmlOptions class with defined output data type.
    /// </summary>
    /// <param name="outputDataType">Output save type.</param>
    public PdfToHtmlOptions(SaveDataType outputDataType)
    {
        saveOptions = new HtmlSaveOptions();
        saveDataType = outputDataType;

        // Only the two embedded types change the save options; FileWithExternalResources falls to
        // default and matches the parameterless constructor.
        switch (outputDataType)
        {
            case SaveDataType.FileWithEmbeddedResources:
                saveOptions.PartsEmbeddingMode = HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml;
                saveOptions.RasterImagesSavingMode = HtmlSaveOptions.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground;
                break;
            case SaveDataType.StreamWithEmbeddedResources:
                saveOptions.RasterImagesSavingMode = HtmlSaveOptions.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground;
                saveOptions.FontSavingMode = HtmlSaveOptions.FontSavingModes.AlwaysSaveAsWOFF;
                saveOptions.PartsEmbeddingMode = HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml;
                saveOptions.HtmlMarkupGenerationMode = HtmlSaveOptions.HtmlMarkupGenerationModes.WriteAllHtml;
                // With this strategy each piece of markup is handed to SaveHtmlPageMarkup and
                // copied into the static EmbeddedContentStream.
                saveOptions.CustomHtmlSavingStrategy = new HtmlSaveOptions.HtmlPageMarkupSavingStrategy(SaveHtmlPageMarkup);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Stream that receives the html markup when saving with embedded resources into a stream.
    /// </summary>
    internal static System.IO.Stream EmbeddedContentStream = new System.IO.MemoryStream();

    /// <summary>
    /// Copies the saved html markup into the embedded content stream.
    /// </summary>
    /// <param name="markupInfo">Saved markup info.</param>
    private static void SaveHtmlPageMarkup(HtmlSaveOptions.HtmlPageMarkupSavingInfo markupInfo)
    {
        // The buffer is sized to the whole content stream, and each call appends after whatever
        // EmbeddedContentStream already holds.
        byte[] buffer = new byte[markupInfo.ContentStream.Length];
        markupInfo.ContentStream.Read(buffer, 0, buffer.Length);
        EmbeddedContentStream.Write(buffer, 0, buffer.Length);
    }

    /// <summary>
    /// Gets the name of the operation.
    /// </summary>
    public override string OperationName => "pdftohtml";

    /// <summary>
    /// Gets html direct save options.
    /// </summary>
    internal HtmlSaveOptions GetHtmlSaveOptions()
    {
        return saveOptions;
    }

    /// <summary>
    /// Gets the output save type.
    /// </summary>
    public SaveDataType OutputDataType => saveDataType;

    /// <summary>
    /// Defines the output save type.
    /// </summary>
    public enum SaveDataType
    {
        /// <summary>
        /// File save type. Resources are separate file in the output directory.
        /// </summary>
        FileWithExternalResources,
        /// <summary>
        /// File save type. Resources are embedded into the output file.
        /// </summary>
        FileWithEmbeddedResources,
        /// <summary>
        /// Stream save type. Resources are embedded into the output stream.
        /// </summary>
        StreamWithEmbeddedResources
    }
}
