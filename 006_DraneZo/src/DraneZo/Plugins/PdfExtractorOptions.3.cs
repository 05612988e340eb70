/*
 * Base for extraction options that only gathers input data sources in insertion order; AddInput
 * appends to the same list that Inputs exposes.
 */
#pragma warning disable 1591
using System.Collections.Generic;

namespace DraneZo.Plugins
{
    public abstract class PdfExtractorOptions : IPluginOptions, IInputCollector
    {
        private readonly List<IDataSource> inputs;
        internal PdfExtractorOptions()
        {
            inputs = new List<IDataSource>();
        }

        public List<IDataSource> Inputs => inputs;
        public void AddInput(IDataSource dataSource) { Inputs.Add(dataSource); }

        private readonly string operationName;

        /// <summary>
        /// Derived types may override this to return their own operation name.
        /// </summary>
        public virtual string OperationName => operationName;
    }
}
