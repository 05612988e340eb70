/*
 * Flattens form fields of one PDF file. Process accepts only FormFlattenerOptions and passes them
 * to FlattenForms. FlattenForms takes the file path from the first input. It takes the save path
 * from the first output, or reuses the input path when there are no outputs. It loads the document
 * and locks form fields, then flattens all fields or only those the predicate selects. Finally it
 * releases the lock, saves, and returns the saved path as a FileResult.
 */
using System;
using DraneZo.Text;

namespace DraneZo.Plugins;

public sealed class FormFlattener : IPlugin
{
    public ResultContainer Process(IPluginOptions options)
    {
        if (options == null)
        {
            throw new ArgumentException("Options are null!", "options");
        }

        // The as-cast yields null for any other options type, which leads to the
        // InvalidOperationException below.
        FormFlattenerOptions formOptions = options as FormFlattenerOptions;
        if (formOptions != null)
        {
            return FlattenForms(formOptions);
        }

        throw new InvalidOperationException("The given options are not supported!");
    }

    private ResultContainer FlattenForms(FormFlattenerOptions formOptions)
    {
        string outputFilePath = null;
        // Only the first input is checked, and any further inputs are ignored. An empty input list
        // also fails here.
        if (formOptions.HasFileInputs() == false)
        {
            throw new ArgumentException("There can be only file inputs for this operation.");
        }

        string inputFilePath = formOptions.GetFileInputPath();

        FileDataSource fileDataSource;
        // With no outputs, the flattened document is saved over the input file.
        if (formOptions.Outputs.Count < 1)
        {
            // not outputs specified - use input file path to save (overwrite)
            outputFilePath = inputFilePath;
        }
        else if ((fileDataSource = formOptions.Outputs[0] as FileDataSource) == null)
        {
            // Only the first output is checked; a stream output is rejected.
            throw new ArgumentException("Output can be only file for this operation.");
        }
        else
        {
            outputFilePath = fileDataSource.Path;
        }

        // load
        using var pdf = new Document(inputFilePath);

        // set correct lock
        pdf.Lock(DocumentLockMode.FormFields);

        // flatten
        if (formOptions is FormFlattenAllFieldsOptions)
        {
            foreach (Forms.Field field in pdf.Form.Fields)
            {
                field.Flatten();
            }
        }
        else
        {
            // Options that are neither the all-fields nor the selected-fields type leave every
            // field unflattened, yet the document is still saved to the output path.
            FormFlattenSelectedFieldsOptions selectedOptions = formOptions as FormFlattenSelectedFieldsOptions;
            if (selectedOptions != null)
            {
                SelectField selectField = selectedOptions.SelectField;
                foreach (Forms.Field field in pdf.Form.Fields)
                {
                    // The predicate is called once per field, and only fields for which it returns
                    // true are flattened.
                    if (selectField(field))
                    {
                        field.Flatten();
                    }
                }
            }
        }

        // release lock
        pdf.Form.ReleaseLock();

        // save
        pdf.Save(outputFilePath);

        // prepare result
        var result = new ResultContainer();
        // The returned path equals the input path when no output was given.
        result.ResultCollection.Add(new FileResult(outputFilePath));
        return result;
    }
}
