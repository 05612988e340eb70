/*
 * Edits the form fields of one document file and writes the result to a file. Process checks the
 * options and picks one of three paths by their subtype: adding fields, removing all or selected
 * fields, or changing properties of selected fields. Each path resolves an output path, opens the
 * input with the modification parser mode, changes the form and saves it. It then returns a
 * container holding one file result that names the saved path.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.LowCode;

public sealed class FormEditor : IPlugin
{
    public ResultContainer Process(IPluginOptions options)
    {
        // A null options object is rejected with ArgumentException, while a non-null object of an
        // unsupported type gets InvalidOperationException.
        if (options == null)
        {
            throw new ArgumentException(ResourceStrings.GetString(-292686583), ResourceStrings.GetString(-292989715));
        }

        if (options is not FormEditorOptions)
        {
            throw new InvalidOperationException(ResourceStrings.GetString(-292989728));
        }

        if (options is FormEditorAddOptions addOptions)
        {
            return ProcessAdd(addOptions);
        }

        if (options is FormEditorRemoveOptions removeOptions)
        {
            return ProcessRemove(removeOptions);
        }

        if (options is FormEditorSetOptions setOptions)
        {
            return ProcessSet(setOptions);
        }

        // Reached by a FormEditorOptions subtype other than the add, remove and set ones.
        throw new InvalidOperationException(ResourceStrings.GetString(-292989728));
    }

    private ResultContainer ProcessAdd(FormEditorAddOptions options)
    {
        if (options.HasValidInput())
        {
            string inputFilePath = options.GetValidFileInputFilePath();

            string outputFilePath;
            // With no outputs, the saved document overwrites the input file. Otherwise only the
            // first output is used, and it must be a file data source. For example, input
            // "forms/in" with an empty Outputs list is saved back to "forms/in".
            if (options.Outputs.Count < 1)
            {
                outputFilePath = inputFilePath;
            }
            else
            {
                if (options.Outputs[0] is FileDataSource outputFileDataSource)
                {
                    outputFilePath = outputFileDataSource.Path;
                }
                else
                {
                    throw new ArgumentException(ResourceStrings.GetString(-292989678));
                }
            }

            Document document = new Document(inputFilePath);
            document.SetParserMode(DocumentAction.ParsingForModification);
            List<FormFieldCreateOptions> fieldsCreateOptions = options.GetFieldCreateOptions();
            // Fields are added one by one in list order through FormFieldWriter, and an empty list
            // still saves the document to the output path.
            foreach (var createOption in fieldsCreateOptions)
            {
                FormFieldWriter.AddField(document, createOption);
            }
            document.Save(outputFilePath);

            return new ResultContainer
            {
                ResultCollection =
                {
                    new FileResult(outputFilePath)
                }
            };
        }

        // Reached when HasValidInput reports false, so nothing is opened or saved.
        throw new ArgumentException(ResourceStrings.GetString(-292989544));
    }

    private ResultContainer ProcessRemove(FormEditorRemoveOptions options)
    {
        if (options.HasValidInput())
        {
            string inputFilePath = options.GetValidFileInputFilePath();

            string outputFilePath;
            if (options.Outputs.Count < 1)
            {
                outputFilePath = inputFilePath;
            }
            else
            {
                if (options.Outputs[0] is FileDataSource outputFileDataSource)
                {
                    outputFilePath = outputFileDataSource.Path;
                }
                else
                {
                    throw new ArgumentException(ResourceStrings.GetString(-292989440));
                }
            }

            Document document = new Document(inputFilePath);
            document.SetParserMode(DocumentAction.ParsingForModification);
            // The field array is read once, before any deletion, and the loops below walk that
            // array while deleting from the form.
            Forms.Field[] fields = document.Form.Fields;
            // An options subtype that is neither the all-fields nor the selected-fields one
            // deletes nothing, but the document is still saved.
            if (options is FormRemoveAllFieldsOptions)
            {
                foreach (var field in fields)
                {
                    document.Form.Delete(field);
                }
            }
            else if (options is FormRemoveSelectedFieldsOptions removeSelectedFieldsOptions)
            {
                // The selector is a predicate called once per field, and each field for which it
                // returns true is deleted.
                SelectField selectField = removeSelectedFieldsOptions.GetSelectFieldMethod();
                foreach (var field in fields)
                {
                    if (selectField(field))
                    {
                        document.Form.Delete(field);
                    }
                }
            }
            // Called after the deletions and before saving; the set path below does not make this
            // call.
            document.Form.PerformAfterCreatingActions();
            document.Save(outputFilePath);

            return new ResultContainer
            {
                ResultCollection =
                {
                    new FileResult(outputFilePath)
                }
            };
        }

        throw new ArgumentException(ResourceStrings.GetString(-292989544));
    }

    private ResultContainer ProcessSet(FormEditorSetOptions options)
    {
        if (options.HasValidInput())
        {
            string inputFilePath = options.GetValidFileInputFilePath();

            string outputFilePath;
            if (options.Outputs.Count < 1)
            {
                outputFilePath = inputFilePath;
            }
            else
            {
                if (options.Outputs[0] is FileDataSource outputFileDataSource)
                {
                    outputFilePath = outputFileDataSource.Path;
                }
                else
                {
                    throw new ArgumentException(ResourceStrings.GetString(-292989678));
                }
            }

            Document document = new Document(inputFilePath);
            document.SetParserMode(DocumentAction.ParsingForModification);
            // One FormFieldSetOptions instance is applied to every field the selector accepts, so
            // all of them receive the same values, while properties left null keep each field's
            // own value.
            SelectField selectField = options.GetSelector();
            FormFieldSetOptions setOptions = options.GetNewOptions();
            foreach (var field in document.Form.Fields)
            {
                if (selectField(field))
                {
                    setOptions.ApplyToField(field);
                }
            }
            document.Save(outputFilePath);

            return new ResultContainer
            {
                ResultCollection =
                {
                    new FileResult(outputFilePath)
                }
            };
        }

        throw new ArgumentException(ResourceStrings.GetString(-292989544));
    }
}
