using DraneZo.Devices;

namespace DraneZo.LowCode;

/// <summary>
/// Class contains base options fields and properties for converting pdf into image.
/// </summary>
public abstract class PdfToImageOptions : IPluginOptions, IDataSourceHost, IOutputHost
{
    /// <summary>
    /// Constuctor to initialize fields without params.
    /// </summary>
    internal PdfToImageOptions()
    {
        inputsList = new List<IDataSource>();
        // Holds one null slot so GetOutputFolder can read index 0 before AddOutput is called; null
        // means in-memory output.
        outputsList = new List<IDataSource>() { null };
    }

    /// <summary>
    /// Document(s) to convert.
    /// </summary>
    public List<IDataSource> Inputs => inputsList;

    /// <summary>
    /// Add input file or stream. This method must be called before Process()
    /// </summary>
    /// <param name="dataSource">The IDataSource value.</param>
    public void AddInput(IDataSource dataSource)
    {
        // No count limit here, but PdfToImage accepts exactly one input when Process runs.
        Inputs.Add(dataSource);
    }

    /// <summary>
    /// Destination output image file. Only one output is allowed.
    /// </summary>
    /// <param name="saveDataSource">The IDataSource value.</param>
    public void AddOutput(IDataSource saveDataSource)
    {
        // The single output slot must hold a folder, because its Path is used as a directory.
        if (saveDataSource is StreamDataSource)
            throw new ArgumentException("This plugin can't save the results to the StreamDataSource");

        // Replaces the slot instead of adding to it, so the last call wins.
        outputsList[0] = saveDataSource;
    }

    /// <summary>
    /// Abstract value to getting and setting the name of the operation.
    /// </summary>
    public virtual string OperationName => operationName;

    /// <summary>
    /// Gets the list of images' contents.
    /// </summary>
    public List<IDataSource> Outputs => outputsList;

    /// <summary>
    /// Conversion mode type from pdf to image (if there is more than one page in pdf).
    /// Instruct converter to join or separate pages on resulting image.
    /// </summary>
    public ImageConversionMode ConversionMode => ImageConversionMode.None;

    /// <summary>
    /// Abstract method for getting PageDevice, which is needed for image saving to the Document.
    /// </summary>
    internal abstract PageDevice CreatePageDevice();

    /// <summary>
    /// Boolean flag that indicates that single image must be produced.
    /// </summary>
    internal virtual bool UsesMultiPageTiff()
    {
        return false;
    }

    /// <summary>
    /// Output folder.
    /// </summary>
    internal FileDataSource GetOutputFolder()
    {
        // If the slot holds an IDataSource that is not a FileDataSource, this cast throws.
        return (FileDataSource)outputsList[0];
    }

    /// <summary>
    /// Gets or sets PageList - the list of pages to process.
    /// If not specified then process all pages</param>.
    /// </summary>
    public List<int> PageList { get; set; }

    /// <summary>
    /// Gets or sets the OutputResolution - the resolution of the image</param>.
    /// </summary>
    public int OutputResolution { get; set; }

    /// <summary>
    /// Conversion mode for TIFF
    /// </summary>
    public enum ImageConversionMode
    {
        /// <remarks/>
        None
    }


    private readonly string operationName;
    private readonly List<IDataSource> inputsList;
    private List<IDataSource> outputsList;
    /// <summary>
    /// Used by PngOptions when OutputResolution is zero or negative.
    /// </summary>
    protected const int defaultOutputImageResolution = 300;
    protected const int defaultOutputImageJpegQuality = 100;
}
