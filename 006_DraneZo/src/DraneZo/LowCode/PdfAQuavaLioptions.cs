using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// PDF/A conversion options adding an output list, one entry per input in the same order.
    /// </summary>
    public sealed class PdfAQuavaLioptions : PdfAOptionsBase, IOutputOptions
    {
        private readonly List<IDataSource> outputs = new List<IDataSource>();

        public PdfAQuavaLioptions()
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
