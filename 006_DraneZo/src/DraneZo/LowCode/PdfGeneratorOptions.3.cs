/*
 * Base settings for generating PDFs, keeping input and output data sources in ordered lists. Two
 * helpers let the library check and read a file path from the first input.
 */
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    public abstract class PdfGeneratorOptions : IPluginOptions, IInputProvider, IOutputProvider
    {
        private List<IDataSource> _inputs;

        private List<IDataSource> _outputs;

        internal PdfGeneratorOptions()
        {
            _inputs = new List<IDataSource>();
            _outputs = new List<IDataSource>();
        }

        /// <summary>
        /// Only the first input is checked; an empty list gives false.
        /// </summary>
        internal bool HasFileInput()
        {
            if (Inputs.Count < 1)
            {
                return false;
            }

            return Inputs[0] is FileDataSource;
        }

        /// <summary>
        /// Precondition: HasFileInput must be true, or the index or the cast throws.
        /// </summary>
        internal string GetInputFilePath()
        {
            return ((FileDataSource) Inputs[0]).Path;
        }

        public List<IDataSource> Inputs => _inputs;

        public void AddInput(IDataSource dataSource)
        {
            _inputs.Add(dataSource);
        }

        public List<IDataSource> Outputs => _outputs;

        public void AddOutput(IDataSource saveDataSource)
        {
            _outputs.Add(saveDataSource);
        }
    }
}
