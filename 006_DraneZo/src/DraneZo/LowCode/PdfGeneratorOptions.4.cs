using System.Collections.Generic;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Provides options which may be used in the pdf creaton in some of the plugins.
    /// </summary>
    public abstract class PdfGeneratorOptions : IPluginOptions, IInputOptions, IOutputOptions
    {
        private List<IDataSource> _inputs;
        private List<IDataSource> _outputs;

        internal PdfGeneratorOptions()
        {
            _inputs = new List<IDataSource>();
            _outputs = new List<IDataSource>();
        }

        /// <summary>
        /// True only when there is at least one input and the first is a FileDataSource. Later
        /// inputs are not checked. The test is on the runtime type, not on DataType.
        /// </summary>
        internal bool HasSingleFileInput()
        {
            if (Inputs.Count < 1) return false;
            return Inputs[0] is FileDataSource;
        }

        /// <summary>
        /// Call only after HasSingleFileInput returns true. Otherwise this throws
        /// ArgumentOutOfRangeException on an empty list or InvalidCastException on another source
        /// type.
        /// </summary>
        internal string GetInputFilePath()
        {
            return ((FileDataSource)Inputs[0]).Path;
        }

        /// <summary>
        /// Gets a list of input documents.
        /// </summary>
        /// <value>The list of the input documents.</value>
        public List<IDataSource> Inputs { get { return this._inputs; } }

        /// <summary>
        /// Add the data source to the input list.
        /// </summary>
        /// <param name="dataSource">An object of IDataSource.</param>
        public void AddInput(IDataSource dataSource)
        {
            this.Inputs.Add(dataSource);
        }

        /// <summary>
        /// Gets a list of output documents.
        /// </summary>
        /// <value>The list of the output documents.</value>
        public List<IDataSource> Outputs { get { return this._outputs; } }

        /// <summary>
        /// Add the data source to the output list.
        /// </summary>
        /// <param name="saveDataSource">An object of IDataSource.</param>
        public void AddOutput(IDataSource saveDataSource)
        {
            this.Outputs.Add(saveDataSource);
        }
    }
}
