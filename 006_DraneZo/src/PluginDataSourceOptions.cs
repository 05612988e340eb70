/*
 * Keeps ordered lists of input and output data sources and turns them into streams. A file source
 * is opened from its path: for reading if it is an input, created for writing if it is an output.
 * A stream source hands back the stream it already holds. GetInputStreams opens every input in
 * order and, if any of them fails, disposes the file streams it already opened before rethrowing.
 */
using DraneZo.LowCode;
using System.Collections.Generic;
using System.IO;

class PluginDataSourceOptions : IPluginOptions, IDataSourceHolder, IOutputCollection
{
    private readonly List<IDataSource> dataSourceInputs;
    private readonly List<IDataSource> dataSourceOutputs;

    public List<IDataSource> Inputs { get => this.dataSourceInputs; }
    public List<IDataSource> Outputs { get => this.dataSourceOutputs; }

    public PluginDataSourceOptions()
	{
        this.dataSourceInputs = new List<IDataSource>();
        this.dataSourceOutputs = new List<IDataSource>();
    }

	/// <summary>
	/// Add an input to the plugin.
	/// </summary>
	public void AddInput(IDataSource input)
	{
		Inputs.Add(input);
	}

    /// <summary>
    /// Add an output to the plugin.
    /// </summary>
    /// <param name="output">An IDataSource object to be added to the Outputs collection.</param>
	public void AddOutput(IDataSource output)
	{
		Outputs.Add(output);
    }

    /// <summary>
    /// Picks the stream by DataType. A File source is opened read-only, and a Stream source returns
    /// its Data object unchanged. Any other type throws ArgumentException.
    /// </summary>
    internal Stream OpenStream(IDataSource dataSource)
    {
        switch(dataSource.DataType)
        {
            case DataType.File:
                return File.OpenRead((dataSource as FileDataSource).Path);
            case DataType.Stream:
                return (dataSource as StreamDataSource).Data;
        }

        throw new System.ArgumentException(StringDecoder2.GetString(1581225136));
    }

    internal Stream[] GetInputStreams()
    {
        // There is one slot per input, in the same order as Inputs.
        Stream[] inputStreams = new Stream[Inputs.Count];

        for (int i = 0; i < Inputs.Count; i++)
        {
            try
            {
                inputStreams[i] = OpenStream(Inputs[i]);
            }
            catch
            {
                // When input i fails, slots 0 to i-1 are already filled. Only the file streams
                // among them were opened here, so only those are disposed; stream-type inputs stay
                // open for their source.
                for (int j = 0; j < i; j++)
                    if (Inputs[j].DataType == DataType.File)
                        inputStreams[j].Dispose();
                throw;
            }
        }

        return inputStreams;
    }

    internal Stream OpenOutputStream(int outputIndex)
    {
        // With no outputs this returns null, not a stream, so callers must allow for null.
        if (Outputs.Count == 0)
            return null;

        switch (Outputs[outputIndex].DataType)
        {
            case DataType.File:
                // File.Create makes the file or truncates an existing one at Path.
                return File.Create((Outputs[outputIndex] as FileDataSource).Path);
            case DataType.Stream:
                return (Outputs[outputIndex] as StreamDataSource).Data;
        }

        throw new System.ArgumentException(StringDecoder2.GetString(1581225136));
    }
}
