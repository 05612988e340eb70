using System.Collections.Generic;

namespace DraneZo.Plugins
{
    /// <summary>
    /// Base class for options defining extraction of text or images from PDF documents.
    /// </summary>
    /// <see cref="PdfExtractor"/>
    public abstract class PdfExtractorOptions : IPluginOptions, IInputOptions
    {
        #region Variables and properties

        /// <summary>
        /// The reference is readonly, but callers can still change the list through Inputs.
        /// </summary>
        private readonly List<IDataSource> _inputs;

        /// <summary>
        /// Gets list of data sources which represent input of extraction operation.
        /// </summary>
        public List<IDataSource> Inputs => _inputs;

        /// <summary>
        /// Adds specified input data source to the list of data sources which represent input of extraction operation.
        /// </summary>
        /// <param name="dataSource"><see cref="IDataSource"/> to add</param>
        public void AddInput(IDataSource dataSource)
        {
            Inputs.Add(dataSource);
        }

        /// <summary>
        /// Gets current operation name.
        /// </summary>
        public virtual string OperationName => _operationName;

        #endregion

        #region Constructors

        /// <summary>
        /// Being internal, this constructor allows derived option types only inside this assembly.
        /// </summary>
        internal PdfExtractorOptions()
        {
            _inputs = new List<IDataSource>();
        }

        #endregion

        #region Variables

        /// <summary>
        /// Variable that stores current operation name.
        /// </summary>
        private readonly string _operationName;

        #endregion
    }
}
