/*
 * Holds the input and output data source lists for PDF generation and gives quick access to a
 * first input that is a file.
 */
using System.Collections.Generic;

namespace DraneZo.Plugins
{
    abstract public class PdfGeneratorOptions : IPluginOptions, IPluginHost, IOutputSink3
    {
        #region Constructors

        internal PdfGeneratorOptions()
        {
            _inputs = new List<IDataSource>();
            _outputs = new List<IDataSource>();
        }

        #endregion

        #region Fields

        private List<IDataSource> _inputs;
        private List<IDataSource> _outputs;

        #endregion

        #region Methods
        /// <summary>
        /// Only the first input counts: the result is false when there are no inputs or when the
        /// first one is not a FileDataSource, even if later ones are.
        /// </summary>
        internal bool HasFileInput()
        {
            if(Inputs.Count < 1)
                return false;

            return Inputs[0] is FileDataSource;
        }

        /// <summary>
        /// Precondition is that HasFileInput returned true; otherwise indexing fails on an empty
        /// list, or the as-cast yields null and reading Path throws.
        /// </summary>
        internal string GetFirstInputFilePath()
        {
            return (Inputs[0] as FileDataSource).Path;
        }
        #endregion

        #region Properties

        public List<IDataSource> Inputs
        {
            get { return _inputs; }
        }

        public void AddInput(IDataSource dataSource)
        {
            _inputs.Add(dataSource);
        }

        public List<IDataSource> Outputs
        {
            get { return _outputs; }
        }

        public void AddOutput(IDataSource saveDataSource)
        {
            _outputs.Add(saveDataSource);
        }
        #endregion
    }

}
