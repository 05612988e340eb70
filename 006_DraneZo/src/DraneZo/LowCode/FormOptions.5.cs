/*
 * Holds the ordered input and output data sources for a form operation and answers questions about
 * the inputs. Callers append sources with AddInput and AddOutput, and the helper checks treat
 * index 0 as the primary input.
 */
using System;
using System.Collections.Generic;
using System.Linq;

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
        
        internal bool HasFileInput()
        {
            if (Inputs.Count < 1)
                return false;

            return Inputs[0] is FileDataSource;
        }

        /// <summary>
        /// An empty input list returns false here rather than counting as all files.
        /// </summary>
        internal bool AllInputsAreFiles()
        {
            if (!Inputs.Any())
                return false;

            foreach (var input in Inputs)
            {
                if (!(input is FileDataSource))
                    return false;
            }
            
            return true;
        }

        /// <summary>
        /// Needs at least one input whose first entry is a FileDataSource, which HasFileInput
        /// checks. Otherwise the indexing throws, or the cast gives null and reading Path fails.
        /// </summary>
        internal string GetFirstInputPath()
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
