using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents a base PDF extraction options.
    /// </summary>
    public abstract class PdfExtractorOptions : IPluginOptions, IInputOptions
    {
        /// <summary>
        /// Creates a new instance <see cref="PdfExtractorOptions"/>.
        /// </summary>
        internal PdfExtractorOptions()
        {
            // The list is created once, so Inputs is never null. The internal constructor limits
            // derivation to this assembly.
            _inputs = new List<IDataSource>();
        }

        /// <summary>
        /// Collection of input objects for the operation.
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
        /// For logging.
        /// </summary>
        public virtual string OperationName { get; }

        private readonly List<IDataSource> _inputs;
    }
}
