/*
 * Base for generation options that holds ordered lists of input and output data sources, with
 * internal helpers that look only at the first input.
 */
namespace DraneZo.LowCode
{
    public abstract class PdfGeneratorOptions : IPluginOptions, IInputOptions, IOutputOptions
    {
        private System.Collections.Generic.List<IDataSource> inputs;
        private System.Collections.Generic.List<IDataSource> outputs;

        internal PdfGeneratorOptions()
        {
            inputs = new System.Collections.Generic.List<IDataSource>();
            outputs = new System.Collections.Generic.List<IDataSource>();
        }

        /// <summary>
        /// Returns false on an empty list; only the first input is checked, whatever follows it.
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
        /// Call only after HasFileInput returned true: an empty list throws from the indexer, and a
        /// first input that is not a FileDataSource makes the cast null.
        /// </summary>
        internal string GetFirstInputPath()
        {
            return ((Inputs[0]) as FileDataSource).Path;
        }

        public System.Collections.Generic.List<IDataSource> Inputs
        {
            get
            {
                return inputs;
            }
        }

        public void AddInput(IDataSource dataSource)
        {
            Inputs.Add(dataSource);
        }

        public System.Collections.Generic.List<IDataSource> Outputs
        {
            get
            {
                return outputs;
            }
        }

        public void AddOutput(IDataSource saveDataSource)
        {
            Outputs.Add(saveDataSource);
        }
    }
}
