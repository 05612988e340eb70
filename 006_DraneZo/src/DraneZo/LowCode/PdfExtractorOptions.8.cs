/*
 * Keeps the list of input data sources for an extraction task. AddInput appends to the same list
 * that Inputs exposes, so entries added either way are seen by the extractor.
 */
using System.Collections.Generic;

namespace DraneZo.LowCode;

public abstract class PdfExtractorOptions : IPluginOptions, IInputOptions
{
    private readonly List<IDataSource> inputList;
    private readonly string name;
    internal PdfExtractorOptions()
    {
        inputList = new List<IDataSource>();
    }
    public List<IDataSource> Inputs => inputList;

    public void AddInput(IDataSource dataSource)
    {
        Inputs.Add(dataSource);
    }
    
    public virtual string OperationName => name;
}
