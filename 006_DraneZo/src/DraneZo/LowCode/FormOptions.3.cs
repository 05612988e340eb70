/*
 * Holds the input and output data sources shared by the form operations and gives plugins helpers
 * to check and read them. Both lists are created once in the constructor and handed out directly,
 * so AddInput, AddOutput and callers editing Inputs or Outputs all change the same lists.
 */
using System;
using System.Collections.Generic;
using System.IO;



namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents a base class for any specific operation with a PDF form.
    /// </summary>
    public abstract class FormOptions : IPluginOptions, IInputOptions, IOutputOptions
    {
        private readonly List<IDataSource> inputs;
        private readonly List<IDataSource> outputs;

        /// <summary>
        /// Initializes a new instance of the <see cref="FormOptions"/> class.
        /// </summary>
        protected FormOptions()
        {
            inputs = new List<IDataSource>();
            outputs = new List<IDataSource>();
        }

        internal bool AllInputsAreFiles()
        {
            // An empty input list yields false rather than true.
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

        internal bool FirstInputIsFile()
        {
            if (Inputs.Count < 1)
            {
                return false;
            }
            return Inputs[0] is FileDataSource;
        }

        /// <summary>
        /// Assumes FirstInputIsFile returned true: with no inputs the indexer throws, and a
        /// non-file first input makes the cast null so the Path read throws.
        /// </summary>
        internal string GetInputPath()
        {
            return (Inputs[0] as FileDataSource).Path;
        }

        /// <inheritdoc />
        public List<IDataSource> Inputs
        {
            get { return inputs; }
        }

        /// <inheritdoc />
        public void AddInput(IDataSource dataSource)
        {
            Inputs.Add(dataSource);
        }

        /// <inheritdoc />
        public List<IDataSource> Outputs
        {
            get { return outputs; }
        }

        /// <inheritdoc />
        public void AddOutput(IDataSource saveDataSource)
        {
            Outputs.Add(saveDataSource);
        }
    }
}
