using System;
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Specifies PDF JSON form import options.
    /// </summary>
    /// <example>
    /// <para>The following example shows how to import form data from a JSON file using FormImporter.</para>
    /// <code language="cs">
    /// using (var importer = new FormImporter())
    /// {
    ///     var options = new FormImporterJsonOptions();
    ///     options.AddInput(
    ///         new FileDataSource(TestConfig.InputDocsPath + "input.pdf"),
    ///         new FileDataSource(TestConfig.OutputDocsPath + "input.json")
    ///     );
    ///     options.AddOutput(new FileDataSource(TestConfig.OutputDocsPath + "output_acroform_filled.pdf"));
    ///
    ///     var result = importer.Process(options);
    /// }
    /// </code>
    /// </example>
    public sealed class FormImporterJsonOptions : IPluginOptions, IOutputHost
    {
        /// <summary>
        /// Inputs and outputs are kept in separate lists that FormImporter pairs by index, so they
        /// must be added in matching order.
        /// </summary>
        private readonly List<FormJsonImportSource> _formSources;
        private readonly List<IDataSource> _outputDataSources;

        public FormImporterJsonOptions()
        {
            _formSources = new List<FormJsonImportSource>();
            _outputDataSources = new List<IDataSource>();
        }

        /// <summary>
        /// This view is read-only, so inputs can be added only through AddInput, which rejects
        /// nulls.
        /// </summary>
        public IReadOnlyList<FormJsonImportSource> Inputs => _formSources;

        /// <summary>
        /// The PDF comes first and the JSON second, and the JSON values are imported into that
        /// PDF's form.
        /// </summary>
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

            _formSources.Add(new FormJsonImportSource(pdfSource, jsonSource));
        }

        /// <summary>
        /// The list is returned directly, so entries added through it skip AddOutput's null check.
        /// SavePdf then throws for a null entry.
        /// </summary>
        public List<IDataSource> Outputs => _outputDataSources;

        public void AddOutput(IDataSource saveDataSource)
        {
            if (saveDataSource == null)
            {
                throw new ArgumentNullException(nameof(saveDataSource));
            }

            _outputDataSources.Add(saveDataSource);
        }
    }
}
