using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents base class for customized the <see cref="DraneZo.Document" /> conversion settings.
    /// </summary>
    public abstract class PdfExtractorOptions : IPluginOptions, IDataSourceHost
    {
        private readonly List<IDataSource> _inputs;
        private readonly string _name;

        /// <summary>
        /// The internal constructor limits subclasses to this assembly. The input list is created
        /// once and never replaced.
        /// </summary>
        internal PdfExtractorOptions()
        {
            this._inputs = new List<IDataSource>();
        }

        #region Input members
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
            Inputs.Add(dataSource);
        }

        /// <summary>
        /// Gets name of processing operation.
        /// </summary>
        public virtual string OperationName
        {
            get { return this._name; }
        }
        #endregion
    }
}
