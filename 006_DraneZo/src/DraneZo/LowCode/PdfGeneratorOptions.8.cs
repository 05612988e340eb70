/*
 * Holds separate input and output lists for a generation task, plus helpers that read the first
 * input as a file path.
 */
using System.Collections.Generic;

namespace DraneZo.LowCode;

public abstract class PdfGeneratorOptions : IPluginOptions, IInputOptions, IOutputOptions
{
    private List<IDataSource> inputList;
    private List<IDataSource> outputList;

    internal PdfGeneratorOptions()
    {
        inputList = new List<IDataSource>();
        outputList = new List<IDataSource>();
    }

    internal bool IsFileInput()
    {
        if (Inputs.Count < 1)
        {
            return false;
        }

        return Inputs[0] is FileDataSource;
    }

    /// <summary>
    /// The caller must check IsFileInput first. With no inputs the indexer throws, and with a
    /// non-file first input the cast throws.
    /// </summary>
    internal string GetInputFilePath()
    {
        return ((FileDataSource)Inputs[0]).Path;
    }

    public List<IDataSource> Inputs => inputList;

    public void AddInput(IDataSource dataSource)
    {
        Inputs.Add(dataSource);
    }

    public List<IDataSource> Outputs => outputList;

    public void AddOutput(IDataSource saveDataSource)
    {
        Outputs.Add(saveDataSource);
    }
}
