using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Provides options which may be used in content extraction from the one pdf document.
    /// </summary>
    public abstract class PdfExtractorOptions : IPluginOptions, IInputOptions
    {
        /// <summary>
        /// Created in the constructor and exposed directly, so it is never null.
        /// </summary>
        private readonly List<IDataSource> _inputs;
        /// <summary>
        /// Not assigned in this class, so OperationName returns null unless a subclass overrides
        /// it.
        /// </summary>
        private readonly string _operationName;

        internal PdfExtractorOptions()
        {
            _inputs = new List<IDataSource>();
        }

        /// <summary>
        /// Gets a list of a data sourses where extraction processing is performing.
        /// </summary>
        /// <value>The list of documents to extract content from.</value>
        public List<IDataSource> Inputs { get { return _inputs; } }

        /// <summary>
        /// Adds a data source to the input source list.
        /// </summary>
        /// <param name="dataSource">An object of IDataSource.</param>
        public void AddInput(IDataSource dataSource)
        {
            this.Inputs.Add(dataSource);
        }

        /// <summary>
        /// Gets the name of the operation.
        /// </summary>
        /// <value>The name of the operation.</value>
        public virtual string OperationName { get { return _operationName; } }
    }
}
