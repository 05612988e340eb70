/*
 * Base for extraction options that holds the ordered list of input data sources read by
 * PdfExtractor; derived options select the extraction by their type, and OperationName is virtual
 * so they can override it.
 */
namespace DraneZo.LowCode
{
    public abstract class PdfExtractorOptions : IPluginOptions, IInputOptions
    {
        private readonly System.Collections.Generic.List<IDataSource> inputs;
        private readonly string operationName;

        internal PdfExtractorOptions()
        {
            inputs = new System.Collections.Generic.List<IDataSource>();
        }

        public System.Collections.Generic.List<IDataSource> Inputs
        {
            get
            {
                return inputs;
            }
        }

        public void AddInput(IDataSource dataSource)
        {
            Inputs.Add(dataSource);
        }

        public virtual string OperationName
        {
            get
            {
                return operationName;
            }
        }
    }
}
