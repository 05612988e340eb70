/*
 * Collects the PDF-and-JSON input pairs and the output targets for a JSON form import, which are
 * matched by their position in the two lists.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    public sealed class FormImporterJsonOptions : IPluginOptions, IOutputOptions
    {
        private readonly List<FormJsonImportSource> inputs;

        private readonly List<IDataSource> outputs;

        #region Constructors and destructors

        public FormImporterJsonOptions()
        {
            inputs = new List<FormJsonImportSource>();
            outputs = new List<IDataSource>();
        }

        #endregion Constructors and destructors

        /// <summary>
        /// Inputs is read-only, so pairs can only be added through AddInput, which rejects a null
        /// PDF or JSON source.
        /// </summary>
        public IReadOnlyList<FormJsonImportSource> Inputs => inputs;

        public void AddInput(IDataSource pdfSource, IDataSource jsonSource)
        {
            if (pdfSource == null)
            {
                throw new ArgumentNullException(nameof(pdfSource));
            }

            if (jsonSource == null)
            {
                throw new ArgumentNullException(nameof(jsonSource));
            }

            inputs.Add(new FormJsonImportSource(pdfSource, jsonSource));
        }

        public List<IDataSource> Outputs => outputs;

        /// <summary>
        /// Rejects a null target. Each output must be added so that its index matches its input
        /// pair, since the importer pairs them by position.
        /// </summary>
        public void AddOutput(IDataSource saveDataSource)
        {
            if (saveDataSource == null)
            {
                throw new ArgumentNullException(nameof(saveDataSource));
            }

            outputs.Add(saveDataSource);
        }
    }
}
