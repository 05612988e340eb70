using System.Collections.Generic;

namespace DraneZo.Plugins
{
	/// <summary>
	/// Defines interface for pdf content extractor options
	/// </summary>
    public abstract class PdfExtractorOptions : IPluginOptions, IOperationDataSource
    {
        /// <summary>
        /// Filled through Inputs or AddInput; the list object itself is never replaced.
        /// </summary>
        private readonly List<IDataSource> _inputSources;
        /// <summary>
        /// Never assigned here, so OperationName is null unless a derived class overrides it.
        /// </summary>
        private readonly string _operationName;

        internal PdfExtractorOptions()
        {
            _inputSources = new List<IDataSource>();
        }

        /// <summary>
        /// Document for processing.
        /// </summary>
        public List<IDataSource> Inputs => _inputSources;

        /// <summary>
        ///  Add document source.
        /// </summary>
        /// <param name="dataSource">Document.</param>
        public void AddInput(IDataSource dataSource)
        {
            Inputs.Add(dataSource);
        }

		/// <inheritdoc />
		public virtual string OperationName => _operationName;
	}
}
