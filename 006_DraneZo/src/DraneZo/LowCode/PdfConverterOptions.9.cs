/*
 * Collects the input and output data sources for a conversion and turns an entry into a Stream by
 * its index in the list. Callers fill the two lists through AddInput and AddOutput, and subclasses
 * supply the operation name.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.LowCode
{
    public abstract class PdfConverterOptions : IPluginOptions, IInputOptions, IOutputOptions
    {
        private readonly List<IDataSource> _inputs;
        private readonly List<IDataSource> _outputs;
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

        public abstract string OperationName { get; }

        public List<IDataSource> Outputs => _outputs;

        public void AddOutput(IDataSource saveDataSource)
        {
            _outputs.Add(saveDataSource);
        }

        /// <summary>
        /// A file entry opens a new read-only stream that the caller must dispose. A stream entry
        /// returns the caller's own stream rather than a copy, so disposing it closes theirs. An
        /// index outside the list throws ArgumentOutOfRangeException.
        /// </summary>
        internal Stream OpenInputStream(int pos)
        {
            switch (_inputs[pos].DataType)
            {
                case DataType.File:
                    return File.OpenRead((_inputs[pos] as FileDataSource).Path);
                case DataType.Stream:
                    return (_inputs[pos] as StreamDataSource).Data;
                default:
                    throw new ArgumentException("Failed to retrieve input from Input list");
            }
        }

        /// <summary>
        /// File.Create makes the file, or cuts an existing file to zero length before anything is
        /// written.
        /// </summary>
        internal Stream OpenOutputStream(int pos)
        {
            switch (_outputs[pos].DataType)
            {
                case DataType.File:
                    return File.Create((_outputs[pos] as FileDataSource).Path);
                case DataType.Stream:
                    return (_outputs[pos] as StreamDataSource).Data;
                default:
                    throw new ArgumentException("Failed to retrieve input from Input list");
            }
        }
    }
}
