using System.Collections.Generic;

namespace DraneZo.Plugins
{
    /// <summary>
    /// PDF/A conversion options that add an output list on top of the shared PDF/A settings.
    /// </summary>
    public sealed class PdfAConvertOptions : PdfAOptionsBase, ISaveDataSourceModel
    {
        private readonly List<IDataSource> _outputs = new List<IDataSource>();


        public PdfAConvertOptions() : base()
        {
        }

        public List<IDataSource> Outputs => this._outputs;

        public void AddOutput(IDataSource dataSource) => this._outputs.Add(dataSource);

    }
}
