using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents a base PDF generation options.
    /// </summary>
    public abstract class PdfGeneratorOptions : IPluginOptions, IInputOptions, IOutputOptions
    {
        /// <summary>
        /// Creates a new instance <see cref="PdfGeneratorOptions"/>.
        /// </summary>
        internal PdfGeneratorOptions()
        {
            // Both lists are created here and never replaced, so Inputs and Outputs are never
            // null.
            _inputs = new List<IDataSource>();
            _outputs = new List<IDataSource>();
        }

        /// <summary>
        /// Only the first input is considered. An empty list gives false, and a second input is
        /// never inspected.
        /// </summary>
        internal bool HasFileInput()
        {
            if (Inputs.Count < 1)
            {
                return false;
            }

            return Inputs[0] is FileDataSource;
        }

        /// <summary>
        /// Precondition: HasFileInput() returned true. Otherwise the index fails on an empty list,
        /// or the cast gives null and .Path throws.
        /// </summary>
        internal string GetInputFilePath()
        {
            return (Inputs[0] as FileDataSource).Path;
        }

        /// <summary>
        /// Gets a collection of input data sources for the operation.
        /// </summary>
        public List<IDataSource> Inputs => _inputs;

        /// <summary>
        /// Add value to input collection.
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
        /// Add value to output collection.
        /// </summary>
        /// <param name="saveDataSource">
        /// An instance of object implements "IDataSource" interface that represents operation output
        /// such as file, stream or URI.
        /// </param>
        public void AddOutput(IDataSource saveDataSource) => _outputs.Add(saveDataSource);

        private readonly List<IDataSource> _inputs;

        private readonly List<IDataSource> _outputs;
    }
}
