/*
 * Flattens the form fields of a PDF file. Process accepts only FormFlattenerOptions and hands them
 * to FlattenForm, which opens the first input file and flattens either every field or only the
 * fields a selection predicate accepts. It then saves the document and returns one FileResult
 * holding the saved path.
 */
using System;
using DraneZo.Forms;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Form flattener.
    /// </summary>
    public sealed class FormFlattener : IPlugin
    {
        /// <inheritdoc />
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
                throw new ArgumentException(nameof(options), nameof(options));

            var formOptions = options as FormFlattenerOptions;
            if (formOptions != null)
                return FlattenForm(formOptions);

            throw new InvalidOperationException("Selected options are not supported.");
        }

        private ResultContainer FlattenForm(FormFlattenerOptions options)
        {
            if (!options.HasFileInput())
                throw new ArgumentException("FormFlattenerOptions expect a single FileDataSource as an input.");

            FileDataSource result = null;

            var inputDocumentPath = options.GetInputFilePath();

            string outputDocumentPath;
            // Only the first output is consulted. With no outputs, the document is saved back over
            // its own input path.
            if (options.Outputs.Count >= 1)
            {
                result = options.Outputs[0] as FileDataSource;
                if (result == null)
                    throw new ArgumentException("Unable to get path to output document.");

                outputDocumentPath = result.Path;
            }
            else
                outputDocumentPath = inputDocumentPath;

            using (var document = new Document(inputDocumentPath))
            {
                document.SetOptimizeResources(DocumentFlags.FormFlattener);

                // FormFlattenAllFieldsOptions is checked first. Options of neither subtype flatten
                // no field, but the document is still finalized and saved.
                if (options is FormFlattenAllFieldsOptions)
                {
                    foreach (var field in document.Form.Fields)
                        field.Flatten();
                }
                else
                {
                    var selectOptions = options as FormFlattenSelectedFieldsOptions;
                    if (selectOptions != null)
                    {
                        var selectField = selectOptions.GetSelectField();

                        foreach (var field in document.Form.Fields)
                        {
                            // The predicate is called once per field, and fields it rejects stay
                            // interactive.
                            if (selectField(field))
                                field.Flatten();
                        }
                    }
                }

                // Runs once, after all flattening and before Save, so it covers every field
                // flattened above.
                document.Form.FinalizeWidgetAnnotations();
                document.Save(outputDocumentPath);
            }

            return new ResultContainer
            {
                ResultCollection =
                {
                    new FileResult(outputDocumentPath)
                }
            };
        }
    }
}
