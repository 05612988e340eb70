/*
 * Collects input and output data sources for a plugin and turns them into streams. Sources are
 * registered with AddInput and AddOutput; GetInputStreams later opens every input in order, while
 * OpenOutputStream opens one output by index. File sources get new file streams, while stream
 * sources return their existing Data stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DraneZo.Plugins;

internal class PluginOptions : IPluginOptions, IInputCollector, IOutputCollector
{
    private readonly List<IDataSource> inputs;

    private readonly List<IDataSource> outputs;

    public PluginOptions()
    {
        inputs = new List<IDataSource>();
        outputs = new List<IDataSource>();
    }

    public List<IDataSource> Inputs => this.inputs;

    public List<IDataSource> Outputs => this.outputs;

    public void AddInput(IDataSource dataSource)
    {
        this.Inputs.Add(dataSource);
    }

    public void AddOutput(IDataSource dataSource)
    {
        this.Outputs.Add(dataSource);
    }

    /// <summary>
    /// Files are opened read-only; a DataType other than File or Stream throws ArgumentException.
    /// </summary>
    internal Stream ResolveStream(IDataSource dataSource)
    {
        switch (dataSource.DataType)
        {
            case DataType.File:
                return File.OpenRead((dataSource as FileDataSource).Path);
            case DataType.Stream:
                return (dataSource as StreamDataSource).Data;
        }

        throw new ArgumentException(ResourceStrings.GetText(-924303920));
    }

    internal Stream[] GetInputStreams()
    {
        Stream[] array = new Stream[Inputs.Count];
        for (int i = 0; i < Inputs.Count; i++)
        {
            // If opening input i fails, the file streams already opened for inputs 0 through i-1
            // are disposed before rethrowing; stream sources are left open.
            try
            {
                array[i] = ResolveStream(Inputs[i]);
            }
            catch
            {
                for (int j = 0; j < i; j++)
                {
                    if (Inputs[j].DataType == DataType.File)
                    {
                        array[j]?.Dispose();
                    }
                }

                throw;
            }
        }

        return array;
    }

    internal Stream OpenOutputStream(int index)
    {
        // With no outputs this returns null for any index; otherwise an out-of-range index throws
        // from the list indexer.
        if (Outputs.Count == 0)
        {
            return null;
        }

        switch (Outputs[index].DataType)
        {
            case DataType.File:
                // File.Create overwrites an existing file at that path.
                return File.Create((Outputs[index] as FileDataSource).Path);
            case DataType.Stream:
                return (Outputs[index] as StreamDataSource).Data;
        }

        throw new ArgumentException(ResourceStrings.GetText(-924303920));
    }
}
