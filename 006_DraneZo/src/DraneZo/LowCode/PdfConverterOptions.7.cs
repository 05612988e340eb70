/*
 * Holds ordered input and output data sources for a converter and turns the source at a given
 * index into a Stream. Subclasses supply OperationName, and converter code opens inputs and
 * outputs by index through the internal helpers.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.LowCode;

/// <summary>
/// Base class for all Pdf Converters. Serves for unification Process method that's 
/// accept the options only. Process then opens the correct converter basing on the options instance type.  
/// </summary>
public abstract class PdfConverterOptions : IPluginOptions, IDataInputHost, IHasOutputs
{
    private List<IDataSource> _inputs;
    private List<IDataSource> _outputs;

    internal PdfConverterOptions()
    {
        _inputs = new List<IDataSource>();
        _outputs = new List<IDataSource>();
    }

    public List<IDataSource> Inputs => _inputs;

    public void AddInput(IDataSource dataSource)
    {
        Inputs.Add(dataSource);
    }

    public abstract string OperationName { get;}

    public List<IDataSource> Outputs => _outputs;

    public void AddOutput(IDataSource saveDataSource)
    {
        Outputs.Add(saveDataSource);
    }

    /// <summary>
    /// File inputs get a new read stream that the caller must dispose. Stream inputs return the
    /// data source's own stream object, so disposing it closes the caller's stream too. Other data
    /// types throw ArgumentException, and an index outside Inputs throws from the list indexer.
    /// </summary>
    internal Stream OpenInputStream(int inputIndex)
    {
        switch (Inputs[inputIndex].DataType)
        {
            case DataType.File: return File.OpenRead((Inputs[inputIndex] as FileDataSource).Path);
            case DataType.Stream: return (Inputs[inputIndex] as StreamDataSource).Data;
        }

        throw new ArgumentException("Unexpected first input data type.");
    }

    internal Stream OpenOutputStream(int outputIndex)
    {
        switch (Outputs[outputIndex].DataType)
        {
            // File.Create truncates an existing file at that path or creates a new one.
            case DataType.File: return File.Create((Outputs[outputIndex] as FileDataSource).Path);
            case DataType.Stream: return (Outputs[outputIndex] as StreamDataSource).Data;
        }

        throw new ArgumentException("Unexpected first input data type.");
    }
}
