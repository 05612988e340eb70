/*
 * Base for generation options that gathers input and output data sources in insertion order and
 * can report whether the first input is a file.
 */
#pragma warning disable 1591
using System.Collections.Generic;

namespace DraneZo.Plugins
{
    public abstract class PdfGeneratorOptions : IPluginOptions, IInputCollector, IOutputCollector
    {
        private List<IDataSource> inputs;

        private List<IDataSource> outputs;

        internal PdfGeneratorOptions()
        {
            this.inputs = new List<IDataSource>();
            this.outputs = new List<IDataSource>();
        }

        /// <summary>
        /// Looks only at the first input, and returns false when the list is empty.
        /// </summary>
        internal bool HasFileInput() => Inputs.Count >= 1 ? (Inputs[0] is FileDataSource) : false;

        /// <summary>
        /// Call only after HasFileInput returns true; otherwise the as cast yields null and reading
        /// Path throws NullReferenceException.
        /// </summary>
        internal string GetFilePath() => (Inputs[0] as FileDataSource).Path;

        public List<IDataSource> Inputs => this.inputs;
        public void AddInput(IDataSource dataSource)
        {
            this.Inputs.Add(dataSource);
        }

        public List<IDataSource> Outputs => this.outputs;
        public void AddOutput(IDataSource saveDataSource)
        {
            this.Outputs.Add(saveDataSource);
        }
    }
}
