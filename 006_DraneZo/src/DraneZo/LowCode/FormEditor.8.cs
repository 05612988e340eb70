/*
 * Edits the form fields of one PDF per call. Process checks the options and sends each of the
 * three option kinds (add, remove, set) to its own method. Each method resolves an output path,
 * opens the input document, records plugin usage, changes the fields, saves, and returns a
 * ResultContainer holding one FileResult for the saved path. When no output is given, the input
 * file itself is overwritten.
 */
using System;
using DraneZo.Forms;
using DraneZo.Runtime;

namespace DraneZo.LowCode;

/// <summary>
/// Utility class that provides methods for modifying PDF form fields, including adding new fields, 
/// removing existing ones, and setting field properties, all at the low-code level.
/// </summary>
public sealed class FormEditor : IPlugin
{
    /// <inheritdoc />
    public ResultContainer Process(IPluginOptions options)
    {
        if (options == null)
        {
            throw new ArgumentException(ExceptionMessages.ParameterNotSelected, nameof(options));
        }

        // Options from another plugin fail here, with the same message used at the end for a
        // FormEditorOptions subtype that is none of add, remove or set.
        if (options is not FormEditorOptions)
        {
            throw new InvalidOperationException(ExceptionMessages.OptionTypeDoesNotMatchExceptPluginOption);
        }

        if (options is FormEditorAddOptions formEditorAddOptions)
        {
            return ProcessAdd(formEditorAddOptions);
        }
        
        if (options is FormEditorRemoveOptions formEditorRemoveOptions)
        {
            return ProcessRemove(formEditorRemoveOptions);
        }
        
        if (options is FormEditorSetOptions formEditorSetOptions)
        {
            return ProcessSet(formEditorSetOptions);
        }

        throw new InvalidOperationException(ExceptionMessages.OptionTypeDoesNotMatchExceptPluginOption);
    }

    private ResultContainer ProcessAdd(FormEditorAddOptions formEditorAddOptions)
    {
        // CheckInputsCount must pass, otherwise control falls to the final throw with the
        // count-mismatch message and nothing is opened or saved.
        if (formEditorAddOptions.CheckInputsCount())
        {
            var inputPath = formEditorAddOptions.GetInputProperty();
            // No outputs means the input path is reused, so the source file is overwritten;
            // otherwise only Outputs[0] is used and it must be a FileDataSource. Example: input
            // "a.pdf" with an empty Outputs list saves back to "a.pdf".
            var outputPath = formEditorAddOptions.Outputs.Count < 1
                ? inputPath
                : (formEditorAddOptions.Outputs[0] is FileDataSource fileOutput)
                    ? fileOutput.Path
                    : throw new ArgumentException(ExceptionMessages.InvalidDataSourceType);

            Document document = new Document(inputPath);
            document.TrackPluginUsage(CachedResource.FormEditor);
            
            // Each create option is passed to CheckDocumentElements.RequestFieldCreate in list
            // order; this method does no checks of its own on them.
            foreach (var fieldCreateOptions in formEditorAddOptions.GetFieldCreateOptions())
            {
                CheckDocumentElements.RequestFieldCreate(document, fieldCreateOptions);
            }

            document.Save(outputPath);

            return new ResultContainer
            {
                ResultCollection =
                {
                    new FileResult(outputPath)
                }
            };
        }

        throw new ArgumentException(ExceptionMessages.CountOfOutputsAndInputsIsNotEqual);
    }

    private ResultContainer ProcessRemove(FormEditorRemoveOptions formEditorRemoveOptions)
    {
        if (formEditorRemoveOptions.CheckInputsCount())
        {
            var inputPath = formEditorRemoveOptions.GetInputProperty();
            var outputPath = formEditorRemoveOptions.Outputs.Count < 1
                ? inputPath
                : (formEditorRemoveOptions.Outputs[0] is FileDataSource fileOutput)
                    ? fileOutput.Path
                    : throw new ArgumentException(ExceptionMessages.InvalidDataSourceType);

            var document = new Document(inputPath);
            document.TrackPluginUsage(CachedResource.FormEditor);

            var formFields = document.Form.Fields;

            // If the remove options are neither of these two subtypes, nothing is deleted, but the
            // form is still refreshed and the document saved.
            if (formEditorRemoveOptions is FormRemoveAllFieldsOptions)
            {
                foreach (var field in formFields)
                {
                    document.Form.Delete(field);
                }
            }
            else if (formEditorRemoveOptions is FormRemoveSelectedFieldsOptions removeSelectedOptions)
            {
                // The selector is asked about each field in the Fields value read before any
                // deletion, and each field it accepts is deleted.
                var selector = removeSelectedOptions.GetFieldSelector();

                foreach (var field in formFields)
                {
                    if (selector(field))
                    {
                        document.Form.Delete(field);
                    }
                }
            }

            // Refreshes the form's fields after the deletions and before saving.
            document.Form.RefreshFields();

            document.Save(outputPath);

            return new ResultContainer
            {
                ResultCollection =
                {
                    new FileResult(outputPath)
                }
            };
        }

        throw new ArgumentException(ExceptionMessages.CountOfOutputsAndInputsIsNotEqual);
    }

    private ResultContainer ProcessSet(FormEditorSetOptions formEditorSetOptions)
    {
        if (formEditorSetOptions.CheckInputsCount())
        {
            var inputPath = formEditorSetOptions.GetInputProperty();
            var outputPath = formEditorSetOptions.Outputs.Count < 1
                ? inputPath
                : (formEditorSetOptions.Outputs[0] is FileDataSource fileOutput)
                    ? fileOutput.Path
                    : throw new ArgumentException(ExceptionMessages.InvalidDataSourceType);

            var document = new Document(inputPath);
            document.TrackPluginUsage(CachedResource.FormEditor);

            // Every field the selector accepts gets the same set options. ApplyToField applies the
            // shared base settings first and the type-specific ones only when the field's type
            // matches, so a selected field of another type still receives the base settings.
            var selector = formEditorSetOptions.GetSelectField();
            var formFieldSetOptions = formEditorSetOptions.GetSetOptions();

            foreach (var field in document.Form.Fields)
            {
                if (selector(field))
                {
                    formFieldSetOptions.ApplyToField(field);
                }
            }

            document.Save(outputPath);

            return new ResultContainer
            {
                ResultCollection =
                {
                    new FileResult(outputPath)
                }
            };
        }

        throw new ArgumentException(ExceptionMessages.CountOfOutputsAndInputsIsNotEqual);
    }
}
