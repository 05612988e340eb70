/*
 * Holds the input and output data-source lists shared by form-processing options, with helpers
 * that let plugins check the inputs before use. Both lists are created once in the constructor and
 * exposed directly, so callers may add to them through AddInput, AddOutput or the list properties.
 */
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Specifies parameters for PDF interactive form operations.
    /// </summary>
    public abstract class FormOptions : IPluginOptions, IDataSourceHost, IOutputHost
    {
        private List<IDataSource> inputDataSources;
        private List<IDataSource> outputDataSources;

        protected FormOptions()
        {
            inputDataSources = new List<IDataSource>();
            outputDataSources = new List<IDataSource>();
        }

        /// <summary>
        /// Only the first input decides the result; an empty list gives false.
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
        /// Unlike HasFileInput, every input is checked; an empty list also gives false.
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

        internal string GetFirstInputPath()
        {
            // Callers must first confirm HasFileInput, as FormFlattener does; otherwise this fails
            // on an empty list or on a first input that is not a FileDataSource.
            return (Inputs[0] as FileDataSource)!.Path;
        }

        /// <inheritdoc cref="IDataSourceHost.Inputs"/>
        public List<IDataSource> Inputs => inputDataSources;

        /// <inheritdoc cref="IDataSourceHost.AddInput"/>
        public void AddInput(IDataSource dataSource)
        {
            Inputs.Add(dataSource);
        }

        /// <inheritdoc cref="IOutputHost.Outputs"/>
        public List<IDataSource> Outputs => outputDataSources;

        /// <inheritdoc cref="IOutputHost.AddOutput"/>
        public void AddOutput(IDataSource saveDataSource)
        {
            Outputs.Add(saveDataSource);
        }
    }
}
