/*
 * Edits the form fields of one input document and writes the result. Process checks the options
 * and passes them to ProcessAdd, ProcessRemove or ProcessSet according to their subtype. Each of
 * these resolves an output path, loads the document, runs the unused-form-field resource pass,
 * makes its change and saves. It then returns a container holding one FileResult for the path
 * written, and with no outputs given it writes over the input file.
 */
using System;
using System.IO;

namespace DraneZo.LowCode;

/// <summary>
/// Performs changing form.
/// </summary>
public sealed class FormEditor : IPlugin
{
    /// <inheritdoc />
    public ResultContainer Process(IPluginOptions options)
    {
        if (options == null)
        {
            throw new ArgumentException(ExceptionMessage.ArgumentCantBeNull, nameof(options));
        }

        // Options of any other type are rejected here. A FormEditorOptions that is none of the
        // three subtypes below passes this check and fails at the final throw instead.
        if (!(options is FormEditorOptions))
        {
            throw new InvalidOperationException(ExceptionMessage.InvalidOperationOptions);
        }

        // Addition Editor
        if (options is FormEditorAddOptions addOptions)
        {
            return ProcessAdd(addOptions);
        }

        // Remove Editor
        if (options is FormEditorRemoveOptions remOptions)
        {
            return ProcessRemove(remOptions);
        }

        // Set Editor
        if (options is FormEditorSetOptions setOptions)
        {
            return ProcessSet(setOptions);
        }

        throw new InvalidOperationException(ExceptionMessage.InvalidOperationOptions);
    }

    private ResultContainer ProcessAdd(FormEditorAddOptions options)
    {
        if (!options.HasFileInput())
        {
            throw new ArgumentException(ExceptionMessage.InputMissing);
        }

        string inPath = options.GetInputFilePath();
        string outPath;
        // Only the first output is used and any further ones are ignored. It must be a
        // FileDataSource, or the call fails before the document is opened.
        if (options.Outputs.Count >= 1)
        {
            if (options.Outputs[0] is FileDataSource output)
            {
                outPath = output.Path;
            }
            else
            {
                throw new ArgumentException(ExceptionMessage.OutputMissing);
            }
        }
        else
        {
            // With no outputs the result is saved over the input, so for an input "a.pdf" the
            // FileResult also points at "a.pdf".
            outPath = inPath;
        }

        Document document = new Document(inPath);
        // The resource pass runs before any new field is added, so only fields already in the file
        // are subject to it.
        document.OptimizeResources(DocumentFlags.RemoveUnusedFormFields);
        foreach (FormFieldCreateOptions fieldCreateOptions in options.GetFieldCreateOptions())
        {
            // Fields are added one at a time, in the order of the create-options list.
            FormFieldBuilder.AddFormField(document, fieldCreateOptions);
        }

        document.Save(outPath);
        return new ResultContainer
        {
            ResultCollection = { new FileResult(outPath) }
        };
    }

    private ResultContainer ProcessRemove(FormEditorRemoveOptions options)
    {
        if (!options.HasFileInput())
        {
            throw new ArgumentException(ExceptionMessage.InputMissing);
        }

        string inPath = options.GetInputFilePath();
        string outPath;
        if (options.Outputs.Count >= 1)
        {
            if (options.Outputs[0] is FileDataSource output)
            {
                outPath = output.Path;
            }
            else
            {
                throw new ArgumentException(ExceptionMessage.OutputMissing);
            }
        }
        else
        {
            outPath = inPath;
        }

        Document document = new Document(inPath);
        document.OptimizeResources(DocumentFlags.RemoveUnusedFormFields);
        var fields = document.Form.Fields;
        // If the options are neither subtype, no field is deleted, but the document is still saved
        // to outPath.
        if (options is FormRemoveAllFieldsOptions)
        {
            foreach (var field in fields)
            {
                document.Form.Delete(field);
            }
        }
        else if (options is FormRemoveSelectedFieldsOptions selectedOptions)
        {
            var selectField = selectedOptions.GetSelectField();
            foreach (var field in fields)
            {
                // The selector decides for each field, so a predicate that always returns false
                // leaves every field in the saved file.
                if (selectField(field))
                {
                    document.Form.Delete(field);
                }
            }
        }

        // This is called once, after all deletions, rather than once for each deleted field.
        document.Form.UpdateOptimizedResources();
        document.Save(outPath);
        return new ResultContainer
        {
            ResultCollection = { new FileResult(outPath) }
        };
    }

    private ResultContainer ProcessSet(FormEditorSetOptions options)
    {
        if (!options.HasFileInput())
        {
            throw new ArgumentException(ExceptionMessage.InputMissing);
        }

        string inPath = options.GetInputFilePath();
        string outPath;
        if (options.Outputs.Count >= 1)
        {
            if (options.Outputs[0] is FileDataSource output)
            {
                outPath = output.Path;
            }
            else
            {
                throw new ArgumentException(ExceptionMessage.OutputMissing);
            }
        }
        else
        {
            outPath = inPath;
        }

        Document document = new Document(inPath);
        document.OptimizeResources(DocumentFlags.RemoveUnusedFormFields);
        var selectField = options.GetSelectField();
        var fieldsOptions = options.GetFieldOptions();
        foreach (var field in document.Form.Fields)
        {
            if (selectField(field))
            {
                // One shared options object is applied to every matching field, so setting Name,
                // for example, gives every selected field the same name. Properties left null keep
                // the field's current value.
                fieldsOptions.ApplyToField(field);
            }
        }

        document.Save(outPath);
        return new ResultContainer
        {
            ResultCollection = { new FileResult(outPath) }
        };
    }
}
