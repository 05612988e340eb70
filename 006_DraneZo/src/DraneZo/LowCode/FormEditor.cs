/*
 * Edits the form fields of one document per call. Process validates the options and passes them to
 * the add, remove or set routine that matches their subtype. Each routine requires file inputs and
 * reads only the first input path. It takes its save path from the first output, or falls back to
 * the input path so the source is overwritten when no output is given. It then opens the document,
 * binds the FormEditor license flag, changes the fields, saves, and returns one FileResult for the
 * saved path; the using declaration disposes the document whether the routine returns or throws.
 */
using System;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Provides the functionality of the Forms API.
    /// </summary>
    public sealed class FormEditor : IPlugin
    {
        /// <summary>
        /// Processes the operation specified by the options.
        /// </summary>
        /// <param name="options">The options defining the operation (must be FormEditorAddOptions, FormEditorRemoveOptions or FormEditorSetOptions)).</param>
        /// <returns>Result of the operation.</returns>
        /// <exception cref="ArgumentException">Thrown when options is null.</exception>
        /// <exception cref="InvalidOperationException">Thrown when options is not a supported options type.</exception>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new ArgumentException(ExceptionMessages.ArgIsNull, nameof(options));
            }
            // Rejects any type outside the FormEditorOptions hierarchy before dispatch; a
            // FormEditorOptions subtype that matches none of the three checks below reaches the
            // final throw instead.
            if (options is not FormEditorOptions)
            {
                throw new InvalidOperationException(ExceptionMessages.UnsupportedOptions);
            }

            if (options is FormEditorAddOptions formEditorAddOptions)
            {
                return ProcessAddFormFields(formEditorAddOptions);
            }
            if (options is FormEditorRemoveOptions formEditorRemoveOptions)
            {
                return ProcessRemoveFormFields(formEditorRemoveOptions);
            }
            if (options is FormEditorSetOptions formEditorSetOptions)
            {
                return ProcessSetFormFields(formEditorSetOptions);
            }
            throw new InvalidOperationException(ExceptionMessages.UnsupportedOptions);
        }
        private ResultContainer ProcessAddFormFields(FormEditorAddOptions formEditorAddOptions)
        {
            if (!formEditorAddOptions.HasFileInputs())
            {
                throw new ArgumentException(ExceptionMessages.InvalidInputsCount);
            }

            string path = formEditorAddOptions.GetFirstInputPath();
            string savePath;

            // With no outputs the edited document is saved back over its input file; with outputs,
            // only the first is used and it must be a file source.
            if (formEditorAddOptions.Outputs.Count < 1)
            {
                savePath = path;
            }
            else
            {
                if (formEditorAddOptions.Outputs[0] is not FileDataSource fileOutput)
                {
                    throw new ArgumentException(ExceptionMessages.UnsupportedOutputOptions);
                }
                savePath = fileOutput.Path;
            }

            using Document document = new Document(path);
            // Bound before any field is created; the remove and set routines keep the same order
            // of open, bind, then edit.
            document.BindLicense(ProcessingFlags.FormEditor);
            // Fields are created in list order, one factory call per create option; an empty list
            // still saves the unchanged document to savePath.
            foreach (FormFieldCreateOptions fieldCreateOption in formEditorAddOptions.GetFieldCreateOptions())
            {
                FormFieldFactory.CreateField(document, fieldCreateOption);
            }

            document.Save(savePath);
            return new ResultContainer { ResultCollection = { new FileResult(savePath) } };
        }

        private ResultContainer ProcessRemoveFormFields(FormEditorRemoveOptions formEditorRemoveOptions)
        {
            if (!formEditorRemoveOptions.HasFileInputs())
            {
                throw new ArgumentException(ExceptionMessages.InvalidInputsCount);
            }

            string path = formEditorRemoveOptions.GetFirstInputPath();
            string savePath;
            if (formEditorRemoveOptions.Outputs.Count < 1)
            {
                savePath = path;
            }
            else
            {
                if (formEditorRemoveOptions.Outputs[0] is not FileDataSource fileOutput)
                {
                    throw new ArgumentException(ExceptionMessages.UnsupportedOutputOptions);
                }
                savePath = fileOutput.Path;
            }

            using Document document = new Document(path);
            document.BindLicense(ProcessingFlags.FormEditor);
            // The field collection is read once before any deletion, and both loops walk it while
            // deleting through document.Form.
            var fields = document.Form.Fields;
            // Remove-all deletes every field and remove-selected deletes only the fields the
            // predicate accepts; any other remove-options subtype deletes nothing, but the
            // document is still rebuilt and saved.
            if (formEditorRemoveOptions is FormRemoveAllFieldsOptions)
            {
                foreach (var field in fields)
                {
                    document.Form.Delete(field);
                }
            }
            else if (formEditorRemoveOptions is FormRemoveSelectedFieldsOptions formRemoveSelectedFieldsOptions)
            {
                SelectField selectField = formRemoveSelectedFieldsOptions.GetSelectField();
                foreach (var field in fields)
                {
                    if (selectField(field))
                    {
                        document.Form.Delete(field);
                    }
                }
            }
            // Runs after the deletions in every branch, including when nothing was deleted, and
            // always before the save.
            document.Form.BuildInternalListOptions();
            document.Save(savePath);
            return new ResultContainer { ResultCollection = { new FileResult(savePath) } };
        }

        private ResultContainer ProcessSetFormFields(FormEditorSetOptions formEditorSetOptions)
        {
            if (!formEditorSetOptions.HasFileInputs())
            {
                throw new ArgumentException(ExceptionMessages.InvalidInputsCount);
            }

            string path = formEditorSetOptions.GetFirstInputPath();
            string savePath;
            if (formEditorSetOptions.Outputs.Count < 1)
            {
                savePath = path;
            }
            else
            {
                if (formEditorSetOptions.Outputs[0] is not FileDataSource fileOutput)
                {
                    throw new ArgumentException(ExceptionMessages.UnsupportedOutputOptions);
                }
                savePath = fileOutput.Path;
            }

            using Document document = new Document(path);
            document.BindLicense(ProcessingFlags.FormEditor);
            SelectField selectField = formEditorSetOptions.GetSelectField();
            // All matched fields share one set-options object, so each gets the same values; for a
            // combobox, ApplyTo writes only its non-null properties and then refreshes the field's
            // appearance.
            FormFieldSetOptions settedOptions = formEditorSetOptions.GetFieldSetOptions();
            foreach (var field in document.Form.Fields)
            {
                if (selectField(field))
                {
                    settedOptions.ApplyTo(field);
                }
            }

            // Saved even when the predicate matched no field, in which case the unchanged document
            // is written to savePath.
            document.Save(savePath);
            return new ResultContainer { ResultCollection = { new FileResult(savePath) } };
        }
    }
}
