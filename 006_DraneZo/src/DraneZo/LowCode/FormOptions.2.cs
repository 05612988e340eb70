using System;
using System.Collections.Generic;
using System.Linq;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents the base options class for form-related plugin operations.
    /// Provides common input and output handling for form processing to be inherited by specific form plugin options.
    /// </summary>
    /// <remarks>
    /// This abstract class provides the foundational input/output infrastructure for form plugin operations,
    /// including methods for adding input data sources and output destinations. Derived classes should implement
    /// specific form processing options such as form flattening, protection, etc.
    /// </remarks>
    public abstract class FormOptions : IPluginOptions, IHasInputs, IHasOutputs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FormOptions"/> class.
        /// </summary>
        protected FormOptions()
        {
            // Both lists start empty and are never null, so the Count checks below need no null
            // guard.
            this.Inputs = new List<IDataSource>();
            this.Outputs = new List<IDataSource>();
        }

        /// <summary>
        /// True only when there is at least one input and the first is a FileDataSource; later
        /// inputs are not inspected.
        /// </summary>
        internal bool HasFileInput()
        {
            if (Inputs.Count < 1)
                return false;

            return Inputs[0] is FileDataSource;
        }

        /// <summary>
        /// An empty list returns false, so true means at least one input and every input is a file.
        /// </summary>
        internal bool AllInputsAreFiles()
        {
            if (Inputs.Count < 1)
                return false;

            foreach (var inputDataSource in Inputs)
            {
                if (!(inputDataSource is FileDataSource))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Callers must check HasFileInput first. With no inputs, Inputs[0] throws; with a non-file
        /// first input, the cast gives null and reading Path throws.
        /// </summary>
        internal string GetInputFilePath()
        {
            var fileInputDataSource = Inputs[0] as FileDataSource;
            var result = fileInputDataSource.Path;
            return result;
        }

        /// <summary>
        /// Data containers used as input for data operation.
        /// </summary>
        public List<IDataSource> Inputs { get; }

        /// <summary>
        /// Add a data source that is used as input for the data operation.
        /// </summary>
        /// <param name="dataSource">just data source.</param>
        public void AddInput(IDataSource dataSource)
        {
            // No validation: null and duplicate sources are accepted, and the order of adds
            // decides which input sits at index 0.
            this.Inputs.Add(dataSource);
        }

        /// <summary>
        /// Data containers used as output for data operation.
        /// </summary>
        public List<IDataSource> Outputs { get; }

        /// <summary>
        /// Add a data source that is used as output for the data operation.
        /// </summary>
        /// <param name="saveDataSource">save data source.</param>
        public void AddOutput(IDataSource saveDataSource)
        {
            // The plugins here read only the output at index 0.
            this.Outputs.Add(saveDataSource);
        }
    }
}
