/*
 * Opens one PDF file, changes its form fields and saves it, with the operation chosen by the
 * options type. Process checks the options and sends add options to Add, remove options to Remove
 * and set options to Set. Each of these reads a single input path. It writes to the first output's
 * file path, or back over the input when no output is given, and returns a container holding one
 * FileResult with that path. Fields are chosen for removal or editing by a SelectField predicate
 * called on each field of the form.
 */
namespace DraneZo.LowCode
{
    using DraneZo.Forms;
    using System;
    using System.IO;

    /// <summary>
    /// The form editor allows creating, editing and removing form fields using <see cref="Document"/>, <see cref="FormCollection"/>, <see cref="Field"/>.
    /// </summary>
    public sealed class FormEditor : IPlugin
    {
        /// <summary>
        /// Process plugin using specified options.
        /// </summary>
        /// <param name="options">Options for processing.</param>
        /// <returns>Result container.</returns>
        /// <exception cref="ArgumentException"><paramref name="options"/> parameter must not be null.</exception>
        /// <exception cref="InvalidOperationException"><paramref name="options"/> must be an instance of <see cref="FormEditorOptions"/>.</exception>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
                throw new ArgumentException(ExceptionMessage.ArgumentNull, nameof(options));

            // The base-type check runs first, so options from another plugin fail here; a
            // FormEditorOptions subtype that is none of the three below reaches the throw at the
            // end.
            if (!(options is FormEditorOptions))
                throw new InvalidOperationException(ExceptionMessage.InvalidPluginOptionsType);

            if (options is FormEditorAddOptions addOption)
                return Add(addOption);

            if (options is FormEditorRemoveOptions removeOption)
                return Remove(removeOption);

            if (options is FormEditorSetOptions setOption)
                return Set(setOption);

            throw new InvalidOperationException(ExceptionMessage.InvalidPluginOptionsType);
        }

        private ResultContainer Add(FormEditorAddOptions options)
        {
            // Exactly one input is required; any other count falls through to the
            // MustBeOneDataSource exception at the end of the method.
            if (options.HasOneInput())
            {
                var inputPath = options.GetInputPath();

                string outputPath;
                // With no outputs the document is saved over its input file; only the first output
                // is read, and it must be a file data source.
                if(options.Outputs.Count < 1)
                    outputPath = inputPath;
                else if (options.Outputs[0] is FileDataSource)
                    outputPath = ((FileDataSource)options.Outputs[0]).Path;
                else
                    throw new ArgumentException(ExceptionMessage.OutputDataSourceNotSupported);

                var pdfDocument = new Document(inputPath);
                pdfDocument.TryActivateLicense(DocumentFormat.FormEditor);
                // Fields are added in list order, all to the same open document, before a single
                // save.
                foreach (var fieldOption in options.GetFieldCreateOptions())
                {
                    FormFieldWriter.AddField(pdfDocument, fieldOption);
                }

                pdfDocument.Save(outputPath);
                return new ResultContainer { ResultCollection = { new FileResult(outputPath) } };
            }

            throw new ArgumentException(ExceptionMessage.MustBeOneDataSource);
        }

        private ResultContainer Remove(FormEditorRemoveOptions options)
        {
            if (options.HasOneInput())
            {
                var inputPath = options.GetInputPath();

                string outputPath;
                if(options.Outputs.Count < 1)
                    outputPath = inputPath;
                else if (options.Outputs[0] is FileDataSource)
                    outputPath = ((FileDataSource)options.Outputs[0]).Path;
                else
                    throw new ArgumentException(ExceptionMessage.UnsupportedOutputDataSource);

                var pdfDocument = new Document(inputPath);
                pdfDocument.TryActivateLicense(DocumentFormat.FormEditor);
                var fields = pdfDocument.Form.Fields;

                // The all-fields option is checked first; remove options of any other type delete
                // nothing, but the document is still flattened and saved.
                if (options is FormRemoveAllFieldsOptions)
                {
                    foreach (var field in fields)
                    {
                        pdfDocument.Form.Delete(field);
                    }
                }
                else
                {
                    var typeRemoveOption = options as FormRemoveSelectedFieldsOptions;

                    if (typeRemoveOption != null)
                    {
                        // The predicate is called once per field, and each field for which it
                        // returns true is deleted from the form.
                        var selectField = typeRemoveOption.GetSelectField();

                        foreach (var field in fields)
                        {
                            if (selectField(field))
                            {
                                pdfDocument.Form.Delete(field);
                            }
                        }
                    }
                }

                // Called on every remove path, after any deletions and before saving.
                pdfDocument.Form.TryFlattenFields();

                pdfDocument.Save(outputPath);
                return new ResultContainer { ResultCollection = { new FileResult(outputPath) } };
            }

            throw new ArgumentException(ExceptionMessage.MustBeOneDataSource);
        }

        private ResultContainer Set(FormEditorSetOptions options)
        {
            if (options.HasOneInput())
            {
                var inputPath = options.GetInputPath();

                string outputPath;
                if(options.Outputs.Count < 1)
                    outputPath = inputPath;
                else if (options.Outputs[0] is FileDataSource)
                    outputPath = ((FileDataSource)options.Outputs[0]).Path;
                else
                    throw new ArgumentException(ExceptionMessage.OutputDataSourceNotSupported);

                var pdfDocument = new Document(inputPath);
                pdfDocument.TryActivateLicense(DocumentFormat.FormEditor);

                // The same FormFieldSetOptions instance is applied to every matching field.
                // ApplyOptions writes only properties that are non-null, and
                // UpdateAppearanceOnConvert, UseFontSubset, FitIntoRectangle, MaxFontSize and
                // MinFontSize go to static members of Annotation or Field rather than to the field
                // itself.
                var selectField = options.GetSelectField();
                var setOptions = options.GetFieldSetOptions();

                var fields = pdfDocument.Form.Fields;
                foreach (var field in fields)
                {
                    if (selectField(field))
                    {
                        setOptions.ApplyOptions(field);
                    }
                }

                pdfDocument.Save(outputPath);
                return new ResultContainer { ResultCollection = { new FileResult(outputPath) } };
            }

            throw new ArgumentException(ExceptionMessage.MustBeOneDataSource);
        }
    }
}
