using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Provides options which may be used in the pdf conversion.
    /// </summary>
    public abstract class PdfConverterOptions : IPluginOptions, IInputOptions, IOutputOptions
    {
        /// <summary>
        /// Both lists are created in the constructor and exposed directly, so they are never null
        /// but can be changed by callers.
        /// </summary>
        private List<IDataSource> _inputs;
        private List<IDataSource> _outputs;

        internal PdfConverterOptions()
        {
            this._inputs = new List<IDataSource>();
            this._outputs = new List<IDataSource>();
        }

        /// <summary>
        /// Gets the name of the operation.
        /// </summary>
        /// <value>The name of the operation.</value>
        public abstract string OperationName { get; }

        /// <summary>
        /// Gets a list of input documents.
        /// </summary>
        /// <value>The list of the input documents.</value>
        public List<IDataSource> Inputs
        {
            get
            {
                return this._inputs;
            }
        }

        /// <summary>
        /// Add the data source to the input list.
        /// </summary>
        /// <param name="dataSource">An object of IDataSource.</param>
        public void AddInput(IDataSource dataSource)
        {
            this.Inputs.Add(dataSource);
        }

        /// <summary>
        /// Gets a list of result documents.
        /// </summary>
        /// <value>The list of the result documents.</value>
        public List<IDataSource> Outputs
        {
            get
            {
                return this._outputs;
            }
        }

        /// <summary>
        /// Add the data source to the output list.
        /// </summary>
        /// <param name="saveDataSource">An object of IDataSource.</param>
        public void AddOutput(IDataSource saveDataSource)
        {
            this.Outputs.Add(saveDataSource);
        }

        /// <summary>
        /// A File input opens a new read-only stream for the caller. A Stream input returns the
        /// caller's own stream as-is, at whatever position it is in. An out-of-range index throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal System.IO.Stream OpenInputStream(int index)
        {
            switch (Inputs[index].DataType)
            {
                case DataType.File:
                    string path = ((FileDataSource)Inputs[index]).Path;
                    return System.IO.File.OpenRead(path);
                case DataType.Stream:
                    System.IO.Stream stream = ((StreamDataSource)Inputs[index]).Data;
                    return stream;
            }
            // Reached only for a data type other than File or Stream.
            throw new System.ArgumentException("Input data source type must be Stream or File!");
        }

        internal System.IO.Stream OpenOutputStream(int index)
        {
            switch (Outputs[index].DataType)
            {
                case DataType.File:
                    string path = ((FileDataSource)Outputs[index]).Path;
                    // File.Create overwrites any existing file at the path.
                    return System.IO.File.Create(path);
                case DataType.Stream:
                    System.IO.Stream stream = ((StreamDataSource)Outputs[index]).Data;
                    return stream;
            }
            throw new System.ArgumentException("Output data source type must be Stream or File!");
        }
    }
}
