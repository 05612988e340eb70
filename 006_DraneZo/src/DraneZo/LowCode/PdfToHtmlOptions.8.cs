/*
 * Sets up an HtmlSaveOptions for one of three output kinds chosen at construction, and that kind
 * cannot change afterwards. The default constructor and FileWithExternalResources leave the
 * HtmlSaveOptions as created. The two embedded kinds put all parts into the HTML and save raster
 * images as parts of a PNG page background. The stream kind also installs GetStream as the saving
 * strategy, so page markup is written into the static embeddedResultStream instead of to a file.
 */
namespace DraneZo.LowCode;

public sealed class PdfToHtmlOptions : PdfConverterOptions
{
    private readonly HtmlSaveOptions options;
    private readonly SaveDataType m_dataType;
    public enum SaveDataType
    {
        FileWithExternalResources,
        FileWithEmbeddedResources,
        StreamWithEmbeddedResources,
    } 
    
    public PdfToHtmlOptions()
    {
        options = new HtmlSaveOptions();
        m_dataType = SaveDataType.FileWithExternalResources;
    }

    public PdfToHtmlOptions(SaveDataType outputDataType)
    {
        options = new HtmlSaveOptions();
        m_dataType = outputDataType;
        
        switch (outputDataType)
        {
            case SaveDataType.FileWithEmbeddedResources:
                options.PartsEmbeddingMode = HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml;
                options.RasterImagesSavingMode = HtmlSaveOptions.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground;
                break;
            case SaveDataType.StreamWithEmbeddedResources:
                options.RasterImagesSavingMode = HtmlSaveOptions.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground;
                options.FontSavingMode = HtmlSaveOptions.FontSavingModes.AlwaysSaveAsWOFF;
                options.PartsEmbeddingMode = HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml;
                options.HtmlMarkupGenerationMode = HtmlSaveOptions.HtmlMarkupGenerationModes.WriteAllHtml;
                options.CustomHtmlSavingStrategy = GetStream;
                break;
        }
    }

    /// <summary>
    /// Static, so every instance and every conversion using the stream kind writes into this one
    /// stream. GetStream appends to it, and nothing in this class rewinds or clears it.
    /// </summary>
    internal static System.IO.Stream embeddedResultStream = new System.IO.MemoryStream();
    /// <summary>
    /// Reads Length bytes of the page markup from the content stream's current position in a single
    /// Read call and appends them to the shared result stream.
    /// </summary>
    private static void GetStream(HtmlSaveOptions.HtmlPageMarkupSavingInfo info)
    {
        byte[] bytes = new byte[info.ContentStream.Length];
        info.ContentStream.Read(bytes, 0, bytes.Length);
        embeddedResultStream.Write(bytes, 0, bytes.Length);
    }

    internal HtmlSaveOptions GetHtmlSaveOptions()
    {
        return options;
    }

    public override string OperationName => "pdf_to_html";

    public SaveDataType OutputDataType => m_dataType;
}
