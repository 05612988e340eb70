using System.Collections.Generic;

namespace DraneZo.LowCode;

/// <summary>
/// Base class that stores data source collections (Inputs and Outputs).
/// Successors specify Inputs and Outputs to set a task for the PdfConverterProcessor.
/// </summary>
public abstract class PdfGeneratorOptions : IPluginOptions, IDataInputHost, IHasOutputs
{
    private List<IDataSource> _inputs;
    private List<IDataSource> _outputs;
    internal PdfGeneratorOptions()
    {
        _inputs = new List<IDataSource>();
        _outputs = new List<IDataSource>();
    }

    /// <summary>
    /// Only the first input is checked. Any inputs after it are ignored.
    /// </summary>
    internal bool HasFileInput() => Inputs.Count >= 1 && Inputs[0] is FileDataSource;
    /// <summary>
    /// Call this only after HasFileInput returns true. Otherwise the cast yields null, or indexing
    /// an empty list throws.
    /// </summary>
    internal string GetFilePath() => (Inputs[0] as FileDataSource).Path;

    /// <inheritdoc/>
    public List<IDataSource> Inputs => _inputs;
    /// <inheritdoc/>
    public void AddInput(IDataSource dataSource)
    {
        Inputs.Add(dataSource);
    }
    /// <inheritdoc/>
    public List<IDataSource> Outputs => _outputs;
    /// <inheritdoc/>
    public void AddOutput(IDataSource saveDataSource)
    {
        Outputs.Add(saveDataSource);
    }
}
