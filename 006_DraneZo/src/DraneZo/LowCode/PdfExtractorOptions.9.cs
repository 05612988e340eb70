/*
 * Stores the input data sources that PdfExtractor reads; it has no outputs, since results go to a
 * ResultContainer.
 */
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    public abstract class PdfExtractorOptions : IPluginOptions, IInputOptions
    {
        private readonly List<IDataSource> _inputs;
        private readonly string _operationName;

        internal PdfExtractorOptions()
        {
            this._inputs = new List<IDataSource>();
        }

        public List<IDataSource> Inputs => _inputs;

        public void AddInput(IDataSource dataSource)
        {
            _inputs.Add(dataSource);
        }

        /// <summary>
        /// Subclasses can override this to report their own operation name.
        /// </summary>
        public virtual string OperationName => _operationName;
    }

}
