using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents a set of parameters defining a PDF/A conversion process.
    /// Contains information about output and input streams and conversion quality options.
    /// </summary>
    public sealed class PdfAConvertOptions : PdfAOptionsBase, IOutputOptions
    {
        /// <summary>
        /// The list reference never changes. Entries are matched to Inputs by index, and the
        /// converter requires both lists to be the same length.
        /// </summary>
        private readonly List<IDataSource> m_outputs = new List<IDataSource>();

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfAConvertOptions"/> class.
        /// </summary> 
        public PdfAConvertOptions()
        {
        }

        /// <summary>
        /// Gets a collection of output parameters for the PDF/A conversion process.
        /// </summary>
        public List<IDataSource> Outputs
        {
            get { return m_outputs; }
        }

        /// <summary>
        /// Adds an output parameter set to the PDF/A conversion process.
        /// </summary>
        /// <param name="dataSource">The output parameters to be added</param>
        public void AddOutput(IDataSource dataSource)
        {
            m_outputs.Add(dataSource);
        }
    }
}
