/*
 * Base settings for extraction, holding the ordered input data sources that PdfExtractor reads;
 * subclasses may override OperationName.
 */
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    public abstract class PdfExtractorOptions : IPluginOptions, IInputProvider
    {
        private readonly List<IDataSource> _inputs;
        private readonly string operationName;

        internal PdfExtractorOptions()
        {
            _inputs = new List<IDataSource>();
        }

        public List<IDataSource> Inputs => _inputs;

        public void AddInput(IDataSource dataSource)
        {
            _inputs.Add(dataSource);
        }

        public virtual string OperationName => operationName;
    }
}
