/*
 * Base for form operation options: two lists of data sources, filled in call order by AddInput and
 * AddOutput. Internal helpers check whether the inputs are file-backed before a caller reads the
 * first input's path.
 */
using DraneZo.Forms;
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    public abstract class FormOptions : IPluginOptions, IInputOptions, IOutputOptions
    {
        private readonly List<IDataSource> inputs;

        private readonly List<IDataSource> outputs;

        protected FormOptions()
        {
            inputs = new List<IDataSource>();
            outputs = new List<IDataSource>();
        }

        /// <summary>
        /// True only when at least one input exists and the first one is a FileDataSource; later
        /// inputs are not looked at.
        /// </summary>
        internal bool HasFirstInputFile()
        {
            return Inputs.Count >= 1 && Inputs[0] is FileDataSource;
        }

        /// <summary>
        /// An empty input list returns false, so it never counts as "all files".
        /// </summary>
        internal bool AllInputsAreFiles()
        {
            if (Inputs.Count < 1)
            {
                return false;
            }

            foreach (var input in Inputs)
            {
                if (!(input is FileDataSource))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Relies on HasFirstInputFile being true: with no inputs the index throws, and with a
        /// non-file first input the as-cast gives null, so reading Path throws.
        /// </summary>
        internal string GetFirstInputPath()
        {
            return (Inputs[0] as FileDataSource).Path;
        }

        public List<IDataSource> Inputs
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

        public List<IDataSource> Outputs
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
