/*
 * Base options for form plugins, holding ordered lists of input and output data sources that start
 * empty and are filled through AddInput and AddOutput.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    public abstract class FormOptions : IPluginOptions, IInputOptions, IOutputOptions
    {
        private List<IDataSource> inputs;

        private List<IDataSource> outputs;

        protected FormOptions()
        {
            inputs = new List<IDataSource>();
            outputs = new List<IDataSource>();
        }

        /// <summary>
        /// Checks only the first input, so a list whose first entry is a file counts as a single
        /// file input whatever follows it; an empty list gives false.
        /// </summary>
        internal bool IsSingleFileInput()
        {
            if (Inputs.Count < 1)
            {
                return false;
            }

            return Inputs[0] is FileDataSource;
        }

        internal bool AllInputsAreFiles()
        {
            if (Inputs.Count < 1)
            {
                return false;
            }

            foreach (IDataSource inputDataSource in Inputs)
            {
                if (!(inputDataSource is FileDataSource))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Assumes the first input exists and is a file source, as IsSingleFileInput confirms.
        /// Otherwise the cast yields null and reading Path throws.
        /// </summary>
        internal string GetInputFilePath()
        {
            return (Inputs[0] as FileDataSource).Path;
        }

        public List<IDataSource> Inputs => inputs;

        public void AddInput(IDataSource dataSource)
        {
            Inputs.Add(dataSource);
        }

        public List<IDataSource> Outputs => outputs;

        public void AddOutput(IDataSource saveDataSource)
        {
            Outputs.Add(saveDataSource);
        }
    }
}
