using System.Collections.Generic;

namespace DraneZo.Plugins
{
    /// <summary>
    /// Base class for <see cref="PdfGenerator"/> options.
    /// </summary>
    public abstract class PdfGeneratorOptions : IPluginOptions, IInputOptions, IOutputOptions
    {
        private readonly List<IDataSource> _inputs;
        private readonly List<IDataSource> _outputs;

        internal PdfGeneratorOptions()
        {
            _inputs = new List<IDataSource>();
            _outputs = new List<IDataSource>();
        }

        /// <summary>
        /// Looks only at the first input. An empty list gives false instead of throwing.
        /// </summary>
        internal bool HasFileInput()
        {
            return Inputs.Count >= 1 && Inputs[0] is FileDataSource;
        }

        /// <summary>
        /// Call this only after HasFileInput has returned true. With no inputs the index throws,
        /// and with a non-file first input "as" yields null and Path throws NullReferenceException.
        /// </summary>
        internal string GetFileInputPath()
        {
            return (Inputs[0] as FileDataSource).Path;
        }

        /// <summary>
        /// Gets list of data sources which represent input of generation operation.
        /// </summary>
        public List<IDataSource> Inputs => _inputs;

        /// <summary>
        /// Adds a specified input data source to the list of data sources which represent
        /// input of generation operation.
        /// </summary>
        /// <param name="dataSource"><see cref="IDataSource"/> to add</param>
        public void AddInput(IDataSource dataSource)
        {
            Inputs.Add(dataSource);
        }

        /// <summary>
        /// Gets list of data sources which gets result of operation.
        /// </summary>
        public List<IDataSource> Outputs => _outputs;

        /// <summary>
        /// Adds a specified output data source to the list of data sources which represent output of generation operation.
        /// </summary>
        /// <param name="saveDataSource"><see cref="IDataSource"/> to add</param>
        public void AddOutput(IDataSource saveDataSource)
        {
            Outputs.Add(saveDataSource);
        }
    }
}
