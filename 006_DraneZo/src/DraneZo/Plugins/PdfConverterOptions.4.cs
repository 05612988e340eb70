using System;
using System.Collections.Generic;
using System.IO;
using Pdf.Plugins.Converters.PdfA;


namespace DraneZo.Plugins
{
    /// <summary>
    /// Base class for options defining PDF conversions.
    /// </summary>
    /// <seealso cref="PdfAOptions"/>
    /// <see cref="PdfAOptions"/>
    public abstract class PdfConverterOptions : IPluginOptions, IInputOptions, IOutputOptions
    {
        #region Variables and properties

        /// <summary>
        /// The field is readonly, but the list is handed out through Inputs. Callers can add,
        /// remove or clear entries directly, without going through AddInput.
        /// </summary>
        private readonly List<IDataSource> _inputs;
        
        /// <summary>
        /// Gets list of data sources which represent input of conversion operation.
        /// </summary>
        public List<IDataSource> Inputs => _inputs;

        /// <summary>
        /// Adds a specified input data source to the list of data sources which represent
        /// input of conversion operation.
        /// </summary>
        /// <param name="dataSource"><see cref="IDataSource"/> to add</param>
        public void AddInput(IDataSource dataSource)
        {
            Inputs.Add(dataSource);
        }

        private readonly List<IDataSource> _outputs;

        /// <summary>
        /// Gets list of data sources which gets result of conversion.
        /// </summary>
        public List<IDataSource> Outputs => _outputs;

        /// <summary>
        /// Adds a specified output data source to the list of data sources which represent output of conversion operation.
        /// </summary>
        /// <param name="saveDataSource"><see cref="IDataSource"/> to add</param>
        public void AddOutput(IDataSource saveDataSource)
        {
            Outputs.Add(saveDataSource);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Being internal, this constructor allows subclasses only inside this assembly.
        /// </summary>
        internal PdfConverterOptions()
        {
            _inputs = new List<IDataSource>();
            _outputs = new List<IDataSource>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// A Path input opens a new read stream that the caller owns and must dispose. A Stream
        /// input returns the caller's own stream, so disposing the result closes it. The index must
        /// be in range, or the list throws ArgumentOutOfRangeException.
        /// </summary>
        internal Stream OpenInputStream(int inputDataSourceIndex)
        {
            switch (Inputs[inputDataSourceIndex].DataType)
            {
                case DataType.Path:
                    // A source reporting Path must be a FileDataSource. Otherwise "as" yields null
                    // and reading Path throws NullReferenceException.
                    return File.OpenRead(((Inputs[inputDataSourceIndex] as FileDataSource).Path));
                case DataType.Stream:
                    return ((Inputs[inputDataSourceIndex] as StreamDataSource).Data);
                default:
                    throw new ArgumentException("Invalid data source type!");
            }
        }

        internal Stream OpenOutputStream(int outputDataSourceIndex)
        {
            switch (Outputs[outputDataSourceIndex].DataType)
            {
                case DataType.Path:
                    // File.Create truncates an existing file at this path, or creates it if it is
                    // missing.
                    return File.Create(((Outputs[outputDataSourceIndex] as FileDataSource).Path));
                case DataType.Stream:
                    return ((Outputs[outputDataSourceIndex] as StreamDataSource).Data);
                default:
                    throw new ArgumentException("Invalid data source type!");
            }
        }

        #endregion

        /// <summary>
        /// Gets current operation name.
        /// </summary>
        public abstract string OperationName { get; }
    }
}
