/*
 * Base settings for converting PDFs, keeping input and output data sources in two ordered lists.
 * Subclasses give the operation name, and the library opens a stream for each input or output by
 * index.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.LowCode
{
    public abstract class PdfConverterOptions : IPluginOptions, IInputProvider, IOutputProvider
    {
        public abstract string OperationName { get; }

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
            _inputs.Add(dataSource);
        }

        public List<IDataSource> Outputs => _outputs;

        public void AddOutput(IDataSource saveDataSource)
        {
            _outputs.Add(saveDataSource);
        }

        /// <summary>
        /// File sources open a new read-only stream that the caller must dispose, while stream
        /// sources hand back the caller's own stream. An index past the list end throws from List,
        /// and any other data type throws ArgumentException.
        /// </summary>
        internal Stream OpenInputStream(int index)
        {
            switch (Inputs[index].DataType)
            {
                case DataType.File:
                    return File.OpenRead(((FileDataSource) Inputs[index]).Path);
                case DataType.Stream:
                    return ((StreamDataSource) Inputs[index]).Data;
                default:
                    throw new ArgumentException(ResourceStrings.GetString("ex_invalid_type_of_data_source"));
            }
        }

        /// <summary>
        /// File.Create makes the file or truncates an existing one at that path; stream sources
        /// return the caller's stream as it is.
        /// </summary>
        internal Stream OpenOutputStream(int index)
        {
            switch (Outputs[index].DataType)
            {
                case DataType.File:
                    return File.Create(((FileDataSource) Outputs[index]).Path);
                case DataType.Stream:
                    return ((StreamDataSource) Outputs[index]).Data;
                default:
                    throw new ArgumentException(ResourceStrings.GetString("ex_invalid_type_of_data_source"));
            }
        }
    }
}
