using System.Collections.Generic;
using DraneZo.Devices;

namespace DraneZo.Plugins;

/// <summary>
///     Provides options for converting PDF into images.
///     Output file names are constructed in the following pattern: fileName.sliceByPageNumber.extension
///     if all document will be converted to one result image, then name will be: fileName.pageFirst-Last.extension
/// </summary>
public abstract class PdfToImageOptions : IPluginOptions, IPluginHost, IOutputHost
{
    private readonly List<IDataSource> _inputs;
    private List<IDataSource> _outputs;
    private readonly string _operationName;

    /// <summary>
    /// Used by CreatePageDevice implementations when OutputResolution is zero or negative.
    /// </summary>
    protected const int defaultOutputImageResolution = 300;
    protected const int defaultOutputImageJpegQuality = 100;

    private List<int> _pageList;

    /// <summary>
    /// Left at 0 unless set, which makes PngOptions fall back to the default resolution.
    /// </summary>
    private int _outputResolution;

    /// <summary>
    /// Creates the device used to render the pages.
    /// </summary>
    internal abstract PageDevice CreatePageDevice();

    internal PdfToImageOptions()
    {
        _inputs = new List<IDataSource>();
        _outputs = new List<IDataSource>();
        // Outputs always has exactly one slot. Null there means no output folder, so the converter
        // returns streams.
        _outputs.Add(null);
    }

    /// <summary>
    ///     Input document items.
    /// </summary>
    public List<IDataSource> Inputs => _inputs;

    /// <summary>
    ///     Adds pdf file or content to the conversion.
    /// </summary>
    /// <param name="dataSource">A pdf representation object to convert.</param>
    public void AddInput(IDataSource dataSource)
    {
        // Not checked here. The converter rejects anything but exactly one input when it
        // processes.
        Inputs.Add(dataSource);
    }

    /// <summary>
    ///     Sets the destination of the conversion. Only file destinations are supported.
    /// </summary>
    /// <param name="saveDataSource">Output folder data source.</param>
    public void AddOutput(IDataSource saveDataSource)
    {
        // The slot is read as a folder path, so stream destinations are refused. A later call
        // replaces the earlier destination.
        if (saveDataSource is StreamDataSource)
        {
            throw new System.ArgumentException("Only file save is supported");
        }

        _outputs[0] = saveDataSource;
    }

    /// <summary>
    ///     Options name for getting the type of the operation.
    /// </summary>
    public virtual string OperationName => _operationName;

    /// <summary>
    ///     Destination files
    /// </summary>
    public List<IDataSource> Outputs => _outputs;

    internal virtual bool IsMultiPageTiff()
    {
        // Base default: each page becomes a separate result.
        return false;
    }

    internal FileDataSource GetOutputFolder()
    {
        // Any IDataSource in the slot other than a FileDataSource or null makes this cast throw
        // InvalidCastException.
        return (FileDataSource)_outputs[0];
    }

    /// <summary>
    /// Conversion mode
    /// </summary>
    public ImageConversionMode ConversionMode => ImageConversionMode.None;

    /// <summary>
    /// The enumeration is describing possible modes for converting a PDF document to images
    /// </summary>
    public enum ImageConversionMode
    {
        /// <summary>
        /// Not defined
        /// </summary>
        None = 0
    }


    /// <summary>
    /// Indices of pages to be converted
    /// </summary>
    public List<int> PageList
    {
        // Holds 1-based page numbers. Null or empty selects all pages.
        get { return _pageList; }
        set { _pageList = value; }
    }

    /// <summary>
    /// Resolution in DPI of output image
    /// </summary>
    public int OutputResolution
    {
        get { return _outputResolution; }
        set { _outputResolution = value; }
    }
}
