using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents base class for customized the <see cref="DraneZo.Document" /> conversion settings.
    /// </summary>
    public abstract class PdfConverterOptions : IPluginOptions, IDataSourceHost, IOutputHost
    {
        List<IDataSource> _inputs;
        List<IDataSource> _outputs;

        /// <summary>
        /// The internal constructor limits subclasses to this assembly. Both lists are created once
        /// and handed out live through Inputs and Outputs.
        /// </summary>
        internal PdfConverterOptions()
        {
            this._inputs = new List<IDataSource>();
            this._outputs = new List<IDataSource>();
        }

        #region Input and output members
        /// <summary>
        /// Gets collection of input data source.
        /// </summary>
        public List<IDataSource> Inputs
        {
            get { return _inputs; }
        }

        /// <summary>
        /// Adds input data source.
        /// </summary>
        /// <param name="dataSource"></param>
        public void AddInput(IDataSource dataSource)
        {
            _inputs.Add(dataSource);
        }

        /// <summary>
        /// Gets collection of output data source.
        /// </summary>
        public List<IDataSource> Outputs
        {
            get { return _outputs; }
        }

        /// <summary>
        /// Adds output data source.
        /// </summary>
        /// <param name="saveDataSource"></param>
        public void AddOutput(IDataSource saveDataSource)
        {
            _outputs.Add(saveDataSource);
        }
        /// <summary>
        /// Gets name of processing operation.
        /// </summary>
        public abstract string OperationName { get; }
        #endregion

        /// <summary>
        /// For File, this opens a new read-only stream that the caller owns. For Stream, it returns
        /// the supplied stream object itself, so disposing it also disposes the caller's stream.
        /// Any other DataType throws ArgumentException.
        /// </summary>
        internal Stream OpenInputStream(int index)
        {
            switch (Inputs[index].DataType)
            {
                case DataType.File:
                    return System.IO.File.OpenRead((Inputs[index] as FileDataSource).Path);
                case DataType.Stream:
                    return (Inputs[index] as StreamDataSource).Data;
            }
            throw new ArgumentException(StringTable2.GetString2(-1500199676));
        }

        /// <summary>
        /// File.Create overwrites an existing file or creates a new one. A Stream source is
        /// returned as the same object that was supplied.
        /// </summary>
        internal Stream OpenOutputStream(int index)
        {
            switch (Outputs[index].DataType)
            {
                case DataType.File:
                    return System.IO.File.Create((Outputs[index] as FileDataSource).Path);
                case DataType.Stream:
                    return (Outputs[index] as StreamDataSource).Data;
            }
            throw new ArgumentException(StringTable2.GetString2(-1500199676));
        }
    }
}
