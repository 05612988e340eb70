using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.LowCode;

/// <summary>
/// Represents a base class for types that supply conversion options data for pdf converters.
/// </summary>
public abstract class PdfConverterOptions : IPluginOptions, IInputOptions, IOutputOptions
{
    private List<IDataSource> _inputs;
    private List<IDataSource> _outputs;

    /// <summary>
    /// The constructor is internal, so only types in this assembly can derive from this class. Both
    /// lists start empty.
    /// </summary>
    internal PdfConverterOptions() : base()
    {
        _inputs = [];
        _outputs = [];
    }

    /// <summary>
    /// List of input data sources. PDF documents will be taken from this data sources.
    /// Can be both stream or file-based.
    /// </summary>
    public List<IDataSource> Inputs { get => _inputs; }

    /// <inheritdoc />
    public void AddInput(IDataSource dataSource)
    {
        _inputs.Add(dataSource);
    }

    /// <summary>
    /// List of output data sources. File(s) resulted of the conversion will be stored to these data sources.
    /// Can be both stream or file-based.
    /// </summary>
    public List<IDataSource> Outputs { get => _outputs; }

    /// <summary>
    /// Add data source to the list of data sources. Conversion result will be stored to this data sources.
    /// </summary>
    /// <param name="saveDataSource">
    /// Output data source.
    /// </param>
    public void AddOutput(IDataSource saveDataSource)
    {
        _outputs.Add(saveDataSource);
    }

    /// <summary>
    /// A file input gets a new read-only stream on every call, owned by the caller. A stream input
    /// returns the caller's stream itself, so disposing it closes that stream.
    /// </summary>
    internal Stream OpenInputStream(int index)
    {
        switch (Inputs[index].DataType)
        {
            case DataType.File:
                return File.OpenRead(((FileDataSource)Inputs[index]).Path);
            case DataType.Stream:
                return ((StreamDataSource)Inputs[index]).Data;
        }

        throw new ArgumentException("Unknown Data Type");
    }

    internal Stream CreateOutputStream(int index)
    {
        switch (Outputs[index].DataType)
        {
            case DataType.File:
                // File.Create creates the file or truncates an existing one to zero length. The
                // returned stream must be disposed by the caller.
                return File.Create(((FileDataSource)Outputs[index]).Path);
            case DataType.Stream:
                return ((StreamDataSource)Outputs[index]).Data;
        }

        throw new ArgumentException("Unknown Data Type");
    }

    /// <summary>
    /// Operation name for the options.
    /// </summary>
    public abstract string OperationName { get; }
}
