/*
 * Flattens form fields in one document file and saves the result. Process accepts any
 * FormFlattenerOptions. ProcessFlatten resolves the output path, opens the input with the flatten
 * parser mode, and flattens every field or only the selected ones. It then runs the form's
 * after-creating actions, saves, and returns one file result.
 */
using System;

namespace DraneZo.LowCode;

public sealed class FormFlattener : IPlugin
{
    public ResultContainer Process(IPluginOptions options)
    {
        if (options == null)
        {
            throw new ArgumentException(ResourceStrings.GetString(-292686583), ResourceStrings.GetString(-292989211));
        }

        if (options is FormFlattenerOptions formFlattenerOptions)
        {
            return ProcessFlatten(formFlattenerOptions);
        }

        throw new InvalidOperationException(ResourceStrings.GetString(-292989728));
    }

    private ResultContainer ProcessFlatten(FormFlattenerOptions options)
    {
        if (options.HasValidInput())
        {
            string inputFilePath = options.GetValidFileInputFilePath();

            string outputFilePath;
            // As in the editor, no outputs means the input file is overwritten, and only the first
            // output is used, which must be a file data source.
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

            using Document document = new Document(inputFilePath);
            document.SetParserMode(DocumentAction.ParsingForModificationFlattenForm);
            // Other FormFlattenerOptions subtypes flatten nothing, yet the document is still
            // processed and saved.
            if (options is FormFlattenAllFieldsOptions)
            {
                foreach (var field in document.Form.Fields)
                {
                    field.Flatten();
                }
            }
            else if (options is FormFlattenSelectedFieldsOptions flattenSelectedFieldsOptions)
            {
                SelectField selectField = flattenSelectedFieldsOptions.GetSelector();
                foreach (var field in document.Form.Fields)
                {
                    if (selectField(field))
                    {
                        field.Flatten();
                    }
                }
            }
            // The after-creating actions run once, after all flattening and before the save.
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

        // Reached when HasValidInput is false, so the document is never opened.
        throw new ArgumentException(ResourceStrings.GetString(-292989544));
    }
}
