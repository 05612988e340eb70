/*
 * Holds the input and output data source lists for a PDF conversion and turns the entry at a given
 * index into a Stream, opening files or passing caller streams through. Derived option types
 * supply OperationName.
 */
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Plugins
{
    abstract public class PdfConverterOptions : IPluginOptions, IPluginHost, IOutputSink3
    {
        #region Constructors

        internal PdfConverterOptions()
        {
            _inputs = new List<IDataSource>();
            _outputs = new List<IDataSource>();
        }

        #endregion

        #region Fields

        private List<IDataSource> _inputs;
        private List<IDataSource> _outputs;

        #endregion

        #region Properties

        public List<IDataSource> Inputs
        {
            get { return _inputs; }
        }

        public void AddInput(IDataSource dataSource)
        {
            _inputs.Add(dataSource);
        }

        public List<IDataSource> Outputs
        {
            get { return _outputs; }
        }

        public void AddOutput(IDataSource saveDataSource)
        {
            _outputs.Add(saveDataSource);
        }

        #endregion

        #region Interface methods

        /// <summary>
        /// A file source is opened read-only as a new stream, while a stream source returns the
        /// caller's own stream as-is, so its position and lifetime stay with whoever supplied it;
        /// an index outside Inputs throws from the list indexer.
        /// </summary>
        internal Stream OpenInputStream(int index)
        {
            switch (Inputs[index].DataType)
            {
                case DataType.File:
                    return File.OpenRead((Inputs[index] as FileDataSource).Path);
                case DataType.Stream:
                    return (Inputs[index] as StreamDataSource).Data;
                default:
                    throw new System.ArgumentException("Unknown input data source type");
            }
        }

        /// <summary>
        /// File.Create makes the file or overwrites an existing one at that path; stream sources
        /// are handed back unchanged.
        /// </summary>
        internal Stream OpenOutputStream(int index)
        {
            switch (Outputs[index].DataType)
            {
                case DataType.File:
                    return File.Create((Outputs[index] as FileDataSource).Path);
                case DataType.Stream:
                    return (Outputs[index] as StreamDataSource).Data;
                default:
                    throw new System.ArgumentException("Unknown output data source type");
            }
        }

        abstract public string OperationName { get; }

        #endregion
    }
}
