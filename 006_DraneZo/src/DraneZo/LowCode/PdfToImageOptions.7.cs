/*
 * Holds what a PDF-to-image task needs: the input list, one output directory slot, an optional
 * page selection and a resolution. Subclasses supply the rendering device and whether it is a TIFF
 * device. The output list always holds exactly one entry, and that entry is null until AddOutput
 * sets it, which is how the converter tells memory output from file output.
 */
using System.Collections.Generic;
using DraneZo.Devices;
using PageDevice = DraneZo.Devices.PageDevice;

namespace DraneZo.LowCode;
public abstract class PdfToImageOptions : IPluginOptions, IInputOptions, IOutputOptions
{
    private readonly List<IDataSource> inputList;
    public enum ImageConversionMode
    {
        None,
    }
    protected const int defaultOutputImageResolution = 300;
    protected const int defaultOutputImageJpegQuality = 100;

    private List<IDataSource> outputList;
    private readonly string name;
    internal PdfToImageOptions()    
    {
        inputList = new List<IDataSource>();
        outputList = new List<IDataSource>();
        // This placeholder keeps index 0 valid for GetOutputDirectory and AddOutput before any
        // output is set.
        outputList.Add(null);
    }

    public List<IDataSource> Inputs => inputList;

    public void AddInput(IDataSource dataSource)
    {
        Inputs.Add(dataSource);
    }

    /// <summary>
    /// Replaces the single slot instead of appending, so the last call wins. Stream outputs are
    /// rejected because results go either to memory or to files in a directory.
    /// </summary>
    public void AddOutput(IDataSource saveDataSource)
    {
        if (saveDataSource is StreamDataSource)
        {
            throw new System.ArgumentException("Stream doesn't support this type of conversion!");
        }
        outputList[0] = saveDataSource;
    }
    
    public virtual string OperationName => name;

    public List<IDataSource> Outputs => outputList;

    /// <summary>
    /// When true, the converter casts the device to TiffDevice and writes all pages into one
    /// output.
    /// </summary>
    internal virtual bool IsTiff()
    {
        return false;
    }

    internal FileDataSource GetOutputDirectory()
    {
        return (FileDataSource)outputList[0];
    }

    public ImageConversionMode ConversionMode => PdfToImageOptions.ImageConversionMode.None;
    private List<int> pageList;
    public List<int> PageList
    {
        get => pageList;
        set => pageList = value;
    }
    
    /// <summary>
    /// Stays 0 unless set. PngOptions treats any value of 0 or less as the 300 default.
    /// </summary>
    private int outputResolution;

    public int OutputResolution
    {
        get => outputResolution;
        set => outputResolution = value;
    }

    internal abstract PageDevice CreateDevice();
}
