/*
 * Flattens all or chosen form fields of a single PDF file and saves the result. Process accepts
 * any FormFlattenerOptions. Flatten reads the first input and writes to the first output, or back
 * over the input path when Outputs is empty. It returns a container with one FileResult for that
 * path.
 */
namespace DraneZo.LowCode
{
    using System;
    using System.IO;

    using DraneZo.Forms;

    /// <summary>
    /// Flattens PDF form.
    /// </summary>
    public sealed class FormFlattener : IPlugin
    {
        /// <summary>
        /// Flattens the PDF form fields.
        /// </summary>
        /// <param name="options">Options for processing. </param>
        /// <returns>Container with items of <see cref="DraneZo.LowCode.Result"/>.</returns>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new System.ArgumentException(DraneZoLowCode.Resources.GetMessage("ErrorScriptNull"), "options");
            }

            if (options is FormFlattenerOptions flattenOptions)
            {
                return this.Flatten(flattenOptions);
            }

            throw new System.InvalidOperationException(DraneZoLowCode.Resources.GetMessage("FormOptionTypeException"));
        }

        private ResultContainer Flatten(FormFlattenerOptions options)
        {
            if (options.HasFileInput())
            {
                var path = options.GetFirstInputPath();
                string output;

                // No outputs means the flattened document overwrites its own input file.
                if (options.Outputs.Count < 1)
                {
                    output = path;
                }
                else
                {
                    // Only the first output counts, and it must be a file source.
                    if (!(options.Outputs[0] is FileDataSource fds))
                    {
                        throw new ArgumentException(DraneZoLowCode.Resources.GetMessage("InvalidInputUnexisting"));
                    }

                    output = fds.Path;
                }

                // The document is disposed when the method leaves, after Save has run.
                using var doc = new Document(path);
                doc.CheckPdfFile(DocumentOption.FlattenPdf);

                var fields = doc.Form.Fields;

                // FormFlattenAllFieldsOptions flattens every field and
                // FormFlattenSelectedFieldsOptions flattens only those the predicate accepts; any
                // other subtype flattens nothing yet still saves the file.
                if (options is FormFlattenAllFieldsOptions)
                {
                    foreach (var field in fields)
                    {
                        field.Flatten();
                    }
                }
                else if (options is FormFlattenSelectedFieldsOptions flattenSelectedOptions)
                {
                    var selectField = flattenSelectedOptions.GetSelectField();

                    foreach (var field in fields)
                    {
                        if (selectField(field))
                        {
                            field.Flatten();
                        }
                    }
                }

                // Runs once after flattening and before Save in every branch.
                doc.Form.DisconnectKids();
                doc.Save(output);

                return new ResultContainer
                {
                    ResultCollection =
                    {
                        new FileResult(output),
                    },
                };
            }

            // Reached when the options hold no file input.
            throw new ArgumentException(DraneZoLowCode.Resources.GetMessage("FormContentError"));
        }
    }
}
