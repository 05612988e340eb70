using DraneZo;
using DraneZo.Plugins;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DraneZo.Plugins
{
    /// <summary>
    /// Represents the options for the PDF chat plugin.
    /// </summary>
    public class PdfChatGptOptions : IPluginOptions, IDataSourcesContainer
    {
        /// <summary>
        /// Represents a list of input data sources.
        /// </summary>
        private readonly List<IDataSource> inputs;

        /// <summary>
        /// Represents a list of output data sources.
        /// </summary>
        /// This list contains instances of IDataSource, representing the outputs of a process.
        private readonly List<IDataSource> outputs;

        /// <summary>
        /// Constructor for the PdfChatGptOptions class.
        /// </summary>
        public PdfChatGptOptions()
        {
            // Both lists start empty and are never replaced, so callers may add to them directly.
            this.inputs = new List<IDataSource>();
            this.outputs = new List<IDataSource>();
        }

        public List<IDataSource> Inputs => this.inputs;

        public List<IDataSource> Outputs => this.outputs;

        /// <summary>
        /// Adds an input data source to the collection of inputs.
        /// </summary>
        /// <param name="dataSource">The data source to add.</param>
        public void AddInput(IDataSource dataSource)
        {
            this.Inputs.Add(dataSource);
        }

        /// <summary>
        /// Adds a new output data source.
        /// </summary>
        /// <param name="saveDataSource">The data source to be saved.</param>
        public void AddOutput(IDataSource saveDataSource)
        {
            this.Outputs.Add(saveDataSource);
        }

        /// <summary>
        /// Retrieves the stream from the provided data source.
        /// </summary>
        /// <param name="input">The data source.</param>
        /// <returns>The stream representing the input data.</returns>
        internal Stream GetInputStream(IDataSource input)
        {
            switch (input.DataType)
            {
                case DataType.File:
                    // Each call opens a new read handle; closing it is up to the caller.
                    return System.IO.File.OpenRead((input as FileDataSource).Path);

                case DataType.Stream:
                    // The stream comes back as it was given, at its current position.
                    return (input as StreamDataSource).Data;
            }

            // Reached for any data type other than file or stream.
            throw new ArgumentException("Incorrect DataType value");
        }

        /// <summary>
        /// Retrieves the input streams.
        /// </summary>
        /// <returns>An array of input streams.</returns>
        internal Stream[] GetInputStreams()
        {
            // One stream per input, in the same order as Inputs.
            Stream[] inputsStreams = new Stream[this.Inputs.Count];
            for (int i = 0; i < this.Inputs.Count; i++)
            {
                try
                {
                    inputsStreams[i] = this.GetInputStream(this.Inputs[i]);
                }
                catch
                {
                    for (int j = 0; j < i; j++)
                        if (this.Inputs[j].DataType == DataType.File)
                            inputsStreams[j].Dispose();
                    throw;
                }
            }

            return inputsStreams;
        }

        /// <summary>
        /// Retrieves the output stream based on the given index.
        /// </summary>
        /// <param name="index">The index of the output stream to retrieve.</param>
        /// <returns>
        /// The output stream corresponding to the given index. Returns null if no outputs are available.
        /// </returns>
        internal Stream GetOutputStream(int index)
        {
            // Empty outputs give null instead of an index error; with outputs present, a bad index
            // still throws.
            if (this.Outputs.Count == 0)
            {
                return null;
            }

            switch (this.Outputs[index].DataType)
            {
                case DataType.File:
                    // Creates the file or cuts an existing one to zero length.
                    return System.IO.File.Create((this.Outputs[index] as FileDataSource).Path);

                case DataType.Stream:
                    // The caller's stream is returned, so disposing it here closes it for the
                    // caller too.
                    return (this.Outputs[index] as StreamDataSource).Data;
            }

            throw new ArgumentException("Incorrect DataType value");
        }
    }
}
