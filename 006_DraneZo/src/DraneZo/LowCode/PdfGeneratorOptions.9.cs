/*
 * Holds the input and output data sources for generation, with two helpers that look at the first
 * input only. Callers use HasFileInput to check whether that input is a file before they read its
 * path.
 */
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    public abstract class PdfGeneratorOptions : IPluginOptions, IInputOptions, IOutputOptions
    {
        private List<IDataSource> _inputs;
        private List<IDataSource> _outputs;

        internal PdfGeneratorOptions()
        {
            _inputs = new List<IDataSource>();
            _outputs = new List<IDataSource>();
        }

        /// <summary>
        /// An empty list returns false rather than throwing, and inputs after the first are not
        /// examined.
        /// </summary>
        internal bool HasFileInput()
        {
            if (_inputs.Count < 1)
                return false;
            return _inputs[0] is FileDataSource;
        }

        /// <summary>
        /// Call this only after HasFileInput returns true. Otherwise the as-cast yields null and
        /// reading Path throws NullReferenceException, or an empty list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal string GetInputFilePath()
        { 
            return (_inputs[0] as FileDataSource).Path;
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
