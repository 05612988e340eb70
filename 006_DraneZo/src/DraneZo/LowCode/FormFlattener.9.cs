/*
 * Flattens the form fields of one PDF and saves the result. Process accepts only
 * FormFlattenerOptions. The handler checks CorrectParams, resolves the output path and opens the
 * document in Flattening mode. It then flattens either every field or those the selector accepts,
 * calls RuleModifyAppearance, and saves.
 */
using System;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Form flattener plugin class.
    /// Designed to flatten form fields.
    /// Supported document formats: PDF.
    /// Supported plugin options: FormFlattenerOptions.
    /// </summary>
    public sealed class FormFlattener : IPlugin
    {
        /// <inheritdoc/>
        public ResultContainer Process(IPluginOptions options)
        {
            // A null argument is reported as ArgumentException, while a non-null object of another
            // options type gets InvalidOperationException below.
            if (options == null)
            {
                throw new ArgumentException(ResourceStrings.GetString(644392990), ResourceStrings.GetString(644664245));
            }

            if (options is FormFlattenerOptions formFlattenerOptions)
            {
                return HandleFlattenerOptions(formFlattenerOptions);
            }

            throw new InvalidOperationException(ResourceStrings.GetString(644664752));
        }

        private ResultContainer HandleFlattenerOptions(FormFlattenerOptions options)
        {
            if (options.CorrectParams())
            {
                string inputPath = options.GetInputPath();
                string outputPath;

                // With no outputs the input file is overwritten. Otherwise only Outputs[0] is
                // used, and it must be a FileDataSource.
                if (options.Outputs.Count < 1)
                {
                    outputPath = inputPath;
                }
                else if (options.Outputs[0] is FileDataSource fileDataSource)
                {
                    outputPath = fileDataSource.Path;
                }
                else
                {
                    throw new ArgumentException(ResourceStrings.GetString(644664770));
                }

                using Document doc = new(inputPath);
                doc.SetProcessingMode(DocumentProcessingMode.Flattening);
                // Any other FormFlattenerOptions subtype flattens no field, but the document is
                // still saved.
                if (options is FormFlattenAllFieldsOptions)
                {
                    foreach (Forms.Field field in doc.Form.Fields)
                    {
                        field.Flatten();
                    }
                }
                else if (options is FormFlattenSelectedFieldsOptions formFlattenSelectedFieldsOptions)
                {
                    SelectField selector = formFlattenSelectedFieldsOptions.GetSelectField();
                    foreach (Forms.Field field in doc.Form.Fields)
                    {
                        if (selector(field))
                        {
                            field.Flatten();
                        }
                    }
                }

                // Runs after flattening and before Save, so its changes reach the output file. The
                // document is disposed when the method returns.
                doc.Form.RuleModifyAppearance();

                doc.Save(outputPath);

                return new ResultContainer { ResultCollection = { new FileResult(outputPath) } };
            }

            // Reached when CorrectParams fails, so no document is opened.
            throw new ArgumentException(ResourceStrings.GetString(644663880));
        }
    }
}
