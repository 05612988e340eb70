using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents a base PDF conversion options.
    /// </summary>
    public abstract class PdfConverterOptions : IPluginOptions, IInputOptions, IOutputOptions
    {
        /// <summary>
        /// Name of the operation for logging.
        /// </summary>
        public abstract string OperationName { get; }

        /// <summary>
        /// The internal constructor limits derivation to this assembly. The lists are created here,
        /// so Inputs and Outputs are never null.
        /// </summary>
        internal PdfConverterOptions()
        {
            _inputs = new List<IDataSource>();
            _outputs = new List<IDataSource>();
        }

        /// <summary>
        /// Gets a collection of input data sources for the operation.
        /// </summary>
        public List<IDataSource> Inputs => _inputs;

        /// <summary>
        /// Adds input to operation inputs
        /// </summary>
        /// <param name="dataSource">
        /// An instance of object implements "IDataSource" interface that represents operation input
        /// such as file, stream or URI.
        /// </param>
        public void AddInput(IDataSource dataSource) => _inputs.Add(dataSource);

        /// <summary>
        /// Gets a collection of output data sources for the operation.
        /// </summary>
        public List<IDataSource> Outputs => _outputs;

        /// <summary>
        /// Adds output to operation outputs
        /// </summary>
        /// <param name="saveDataSource">
        /// An instance of object implements "IDataSource" interface that represents operation output
        /// such as file, stream or URI.
        /// </param>
        public void AddOutput(IDataSource saveDataSource) => _outputs.Add(saveDataSource);

        private List<IDataSource> _inputs;

        private List<IDataSource> _outputs;

        /// <summary>
        /// inputNumber must be a valid index. For File a new stream is opened, and the caller owns
        /// it. For Stream the caller's own stream is returned as is, so disposing it closes the
        /// caller's stream. Any other data type throws ArgumentException.
        /// </summary>
        internal Stream OpenInputStream(int inputNumber)
        {
            switch (_inputs[inputNumber].DataType)
            {
                case DataType.File:
                    return File.OpenRead((_inputs[inputNumber] as FileDataSource).Path);
                case DataType.Stream:
                    return (_inputs[inputNumber] as StreamDataSource).Data;
            }

            throw new ArgumentException("Data source is not specified");
        }

        /// <summary>
        /// File.Create creates the file or truncates an existing one, so earlier content at that
        /// path is lost.
        /// </summary>
        internal Stream OpenOutputStream(int outputNumber)
        {
            switch (_outputs[outputNumber].DataType)
            {
                case DataType.File:
                    return File.Create((_outputs[outputNumber] as FileDataSource).Path);
                case DataType.Stream:
                    return (_outputs[outputNumber] as StreamDataSource).Data;
            }

            throw new ArgumentException("Data source is not specified");
        }
    }
}
