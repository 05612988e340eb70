using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents base class for customized the <see cref="DraneZo.Document" /> conversion settings.
    /// </summary>
    public abstract class PdfGeneratorOptions : IPluginOptions, IDataSourceHost, IOutputHost
    {
        List<IDataSource> _inputs;
        List<IDataSource> _outputs;
        /// <summary>
        /// The internal constructor limits subclasses to this assembly. Both lists are created here
        /// and handed out live.
        /// </summary>
        internal PdfGeneratorOptions()
        {
            _inputs = new List<IDataSource>();
            _outputs = new List<IDataSource>();
        }

        /// <summary>
        /// Looks only at the first input, and later inputs are ignored. An empty list returns
        /// false.
        /// </summary>
        internal bool HasFileInput()
        {
            if (Inputs.Count < 1) return false;
            return Inputs[0] is FileDataSource;
        }

        /// <summary>
        /// Call this only after HasFileInput returns true. Otherwise an empty list throws, and a
        /// non-file first input makes the cast null.
        /// </summary>
        internal string GetFirstInputPath()
        {
            return (Inputs[0] as FileDataSource).Path;
        }

        #region Input and output members
        /// <summary>
        /// Gets collection of input data source.
        /// </summary>
        public List<IDataSource> Inputs
        {
            get { return _inputs; }
        }

        /// <summary>
        /// Adds input data source.
        /// </summary>
        /// <param name="dataSource"></param>
        public void AddInput(IDataSource dataSource)
        {
            _inputs.Add(dataSource);
        }

        /// <summary>
        /// Gets collection of output data source.
        /// </summary>
        public List<IDataSource> Outputs
        {
            get { return _outputs; }
        }

        /// <summary>
        /// Adds output data source.
        /// </summary>
        /// <param name="saveDataSource"></param>
        public void AddOutput(IDataSource saveDataSource)
        {
            _outputs.Add(saveDataSource);
        }
        #endregion
    }
}
