/*
 * Flattens the form fields of a PDF read from a file and saves the result to a file. Process
 * checks that the options are a FormFlattenerOptions and passes them to FlattenForm. FlattenForm
 * opens the first input, marks the document with the FormFlattener processing flag, flattens
 * either every field or only those the SelectField delegate accepts, and saves. The returned
 * container holds one FileResult naming the saved path.
 */
using System;
using DraneZo.Forms;
using DraneZo;

namespace DraneZo.LowCode;

/// <summary>
/// Provides methods for flattening PDF forms.
/// </summary>
public sealed class FormFlattener : IPlugin
{
	/// <summary>
	/// Processes a PDF form based on the provided options.
	/// </summary>
	/// <param name="options">The options for flattening the PDF form.</param>
	/// <returns>A ResultContainer containing information about the processed PDF.</returns>
	/// <exception cref="T:System.ArgumentException">Thrown when options is null.</exception>
	/// <exception cref="T:System.InvalidOperationException">Thrown when the provided options are of an invalid type.</exception>
	public ResultContainer Process(IPluginOptions options)
	{
		FormFlattenerOptions formFlattenerOptions = default(FormFlattenerOptions);
		if (options == null)
		{
			throw new ArgumentException(ResourceStrings.GetString(1581225380), ResourceStrings.GetString(1580930229));
		}
		if (options is FormFlattenerOptions formFlattenerOptions2)
		{
			formFlattenerOptions = formFlattenerOptions2;
		}
		if (formFlattenerOptions != null)
		{
			return FlattenForm(formFlattenerOptions);
		}
		throw new InvalidOperationException(ResourceStrings.GetString(1580927688));
	}

    private ResultContainer FlattenForm(FormFlattenerOptions options)
    {
        FileDataSource fileDataSource = default(FileDataSource);
        // Only the first input is examined and used; it must be a FileDataSource, otherwise the
        // ArgumentException at the end is thrown.
        if (options.HasFileInputs())
        {
            string text = options.GetFirstInputPath();
            string pdfFilePath;
            // With no output given, the document is saved back over its input path; otherwise the
            // first output must be a file source.
            if (options.Outputs.Count < 1)
            {
                pdfFilePath = text;
            }
            else
            {
                if (!(options.Outputs[0] is FileDataSource fileDataSource2))
                {
                    throw new ArgumentException(ResourceStrings.GetString(1580927738));
                }
                fileDataSource = fileDataSource2;
                pdfFilePath = fileDataSource.Path;
            }
            using Document document = new Document(text);
            document.hfne(ProcessingFlags.FormFlattener);
            // An options object of any other FormFlattenerOptions subtype flattens no fields but
            // is still saved.
            if (options is FormFlattenAllFieldsOptions)
            {
                foreach (Field field in document.Form.Fields)
                {
                    field.Flatten();
                }
            }
            else if (options is FormFlattenSelectedFieldsOptions formFlattenSelectedFieldsOptions)
            {
                SelectField selectField = formFlattenSelectedFieldsOptions.GetSelectField();
                foreach (Field field2 in document.Form.Fields)
                {
                    // The delegate is called once per field, and fields for which it returns false
                    // are left unflattened.
                    if (selectField(field2))
                    {
                        field2.Flatten();
                    }
                }
            }
            document.Form.hhsy();
            document.Save(pdfFilePath);
            return new ResultContainer
            {
                ResultCollection = { new FileResult(pdfFilePath) }
            };
        }
        throw new ArgumentException(ResourceStrings.GetString(1580930400));
    }
}
