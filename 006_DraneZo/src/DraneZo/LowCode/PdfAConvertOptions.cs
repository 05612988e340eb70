using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// PDF/A conversion options adding an output list, one entry per input in the same order.
    /// </summary>
    public sealed class PdfAConvertOptions : PdfAOptionsBase, IOutputOptions
    {
        private readonly List<IDataSource> outputs = new List<IDataSource>();

        public PdfAConvertOptions()
        {
        }

        public List<IDataSource> Outputs
        {
            get { return outputs; }
        }

        public void AddOutput(IDataSource dataSource)
        {
            this.Outputs.Add(dataSource);
        }
    }
}
