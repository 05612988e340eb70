/*
 * Holds the list of input data sources for an extraction operation and an operation name that
 * derived option types can override.
 */
using System.Collections.Generic;

namespace DraneZo.Plugins
{
    abstract public class PdfExtractorOptions : IPluginOptions, IPluginHost
    {
        #region Constructors
        internal PdfExtractorOptions()
        {
            _inputs = new List<IDataSource>();
        }
        #endregion

        #region Fields
        private List<IDataSource> _inputs;
        private readonly string _operationName;
        #endregion

        #region Properties
        public List<IDataSource> Inputs
        {
            get { return _inputs; }
        }

        /// <summary>
        /// Appends without null or duplicate checks; call order sets the order of Inputs.
        /// </summary>
        public void AddInput(IDataSource dataSource)
        {
            _inputs.Add(dataSource);
        }

        public virtual string OperationName { get { return _operationName; } }
        #endregion
    }
}
