/*
 * Applies one form-editing operation to a single PDF and saves it. Process picks a handler by the
 * runtime type of the options. Each handler checks CorrectParams, resolves the output path, opens
 * the document in Forms processing mode, changes the fields and saves. Adding passes each create
 * option to FormFieldWriter, removing deletes all fields or those the selector accepts, and
 * setting applies one FormFieldSetOptions to every field the selector accepts. Each handler
 * returns a ResultContainer holding one FileResult for the saved path.
 */
using System;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Form editor plugin class.
    /// Designed to create, remove and set form fields.
    /// Supported document formats: PDF.
    /// Supported plugin options: FormEditorAddOptions, FormEditorRemoveOptions, FormEditorSetOptions
    /// Supported number of inputs: 1.
    /// Supported number of outputs: 1.
    /// </summary>
    public sealed class FormEditor : IPlugin
    {
        /// <inheritdoc/>
        public ResultContainer Process(IPluginOptions options)
        {
            // A null argument is reported as ArgumentException, while a non-null object of the
            // wrong type gets InvalidOperationException below.
            if (options == null)
            {
                throw new ArgumentException(ResourceStrings.GetString(644392990), ResourceStrings.GetString(644664765));
            }

            // Only FormEditorOptions subtypes get past this check, and the add, remove and set
            // branches below are then tried in that order.
            if (options is not FormEditorOptions)
            {
                throw new InvalidOperationException(ResourceStrings.GetString(644664752));
            }

            if (options is FormEditorAddOptions formEditorAddOptions)
            {
                return HandleAddOptions(formEditorAddOptions);
            }

            if (options is FormEditorRemoveOptions formEditorRemoveOptions)
            {
                return HandleRemoveOptions(formEditorRemoveOptions);
            }
            else if (options is FormEditorSetOptions formEditorSetOptions)
            {
                return HandleSetOptions(formEditorSetOptions);
            }

            // Reached by a FormEditorOptions subtype that is neither add, remove nor set, which
            // gets the same message as a non-editor options object.
            throw new InvalidOperationException(ResourceStrings.GetString(644664752));
        }

        private ResultContainer HandleAddOptions(FormEditorAddOptions options)
        {
            if (options.CorrectParams())
            {
                string inputPath = options.GetInputPath();
                string outputPath;

                // With no outputs the input file is overwritten in place. Otherwise only
                // Outputs[0] is used, and it must be a FileDataSource.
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

                Document doc = new(inputPath);
                doc.SetProcessingMode(DocumentProcessingMode.Forms);
                // Fields are created in list order on the document opened above, and nothing is
                // saved until every one has been written.
                foreach (FormFieldCreateOptions field in options.GetFieldCreateOptions())
                {
                    FormFieldWriter.SetNewField(doc, field);
                }
                doc.Save(outputPath);

                return new ResultContainer { ResultCollection = { new FileResult(outputPath) } };
            }

            // Reached when CorrectParams fails, so no file is opened or written.
            throw new ArgumentException(ResourceStrings.GetString(644663880));
        }

        private ResultContainer HandleRemoveOptions(FormEditorRemoveOptions options)
        {
            if (options.CorrectParams())
            {
                string inputPath = options.GetInputPath();
                string outputPath;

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
                    throw new ArgumentException(ResourceStrings.GetString(644664016));
                }

                Document doc = new(inputPath);
                doc.SetProcessingMode(DocumentProcessingMode.Forms);
                Forms.Field[] fields = doc.Form.Fields;
                // Only these two remove-options types delete anything. Any other
                // FormEditorRemoveOptions subtype deletes nothing, but the file is still saved to
                // the output path.
                if (options is FormRemoveAllFieldsOptions)
                {
                    foreach (Forms.Field field in fields)
                    {
                        doc.Form.Delete(field);
                    }
                }
                else if (options is FormRemoveSelectedFieldsOptions formRemoveSelectedFieldsOptions)
                {
                    SelectField selector = formRemoveSelectedFieldsOptions.GetSelectField();

                    foreach (Forms.Field field in fields)
                    {
                        if (selector(field))
                        {
                            doc.Form.Delete(field);
                        }
                    }
                }

                // Called after the deletions and before Save, so whatever it changes on the form
                // ends up in the written file.
                doc.Form.RuleModifyAppearance();

                doc.Save(outputPath);

                return new ResultContainer { ResultCollection = { new FileResult(outputPath) } };
            }

            throw new ArgumentException(ResourceStrings.GetString(644663880));
        }

        private ResultContainer HandleSetOptions(FormEditorSetOptions options)
        {
            if (options.CorrectParams())
            {
                string inputPath = options.GetInputPath();
                string outputPath;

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

                Document doc = new(inputPath);
                doc.SetProcessingMode(DocumentProcessingMode.Forms);
                SelectField selector = options.GetSelectField();
                // All matching fields share this one set-options instance. ApplyTo copies only its
                // non-null properties, and FitIntoRectangle, MaxFontSize and MinFontSize are
                // assigned on the Forms.Field type itself, not on the field passed in.
                FormFieldSetOptions setOptions = options.GetSettedOptions();
                foreach (Forms.Field field in doc.Form.Fields)
                {
                    // A field the selector rejects is left as it is. If no field matches, the file
                    // is still saved to the output path.
                    if (selector(field))
                    {
                        setOptions.ApplyTo(field);
                    }
                }
                doc.Save(outputPath);

                return new ResultContainer { ResultCollection = { new FileResult(outputPath) } };
            }

            throw new ArgumentException(ResourceStrings.GetString(644663880));
        }
    }
}
