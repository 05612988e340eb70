/*
 * Flattens the form fields of one input document and saves the result. Process accepts any
 * FormFlattenerOptions: all-fields options flatten every field, and selected-fields options
 * flatten only those the selector accepts. Output rules match FormEditor: with no outputs the
 * input is overwritten, otherwise the first output must be a file path.
 */
using DraneZo.Forms;
using System;
using System.Linq;
using System.Text;

namespace DraneZo.LowCode
{
    public sealed class FormFlattener : IPlugin
    {
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
                throw new ArgumentException(ResourceStrings.GetString(937188231), ResourceStrings.GetString(936968160));

            if (options is FormFlattenerOptions flattenerOptions)
                return FlattenFields(flattenerOptions);

            throw new InvalidOperationException(ResourceStrings.GetString(936967653));
        }

        private ResultContainer FlattenFields(FormFlattenerOptions options)
        {
            if (options.HasFileInput())
            {
                var input = options.GetInputFilePath();
                var output = options.Outputs.Count < 1 ? input : (options.Outputs[0] as FileDataSource)?.Path ?? throw new ArgumentException(ResourceStrings.GetString(936967595));

                // The document is disposed when the block ends, after saving and building the
                // result.
                using (Document doc = new Document(input))
                {
                    doc.SetProcessingLevel(ProcessingLevel.FormFlattener);

                    if (options is FormFlattenAllFieldsOptions)
                    {
                        foreach (Field field in doc.Form.Fields)
                            field.Flatten();
                    }
                    else if (options is FormFlattenSelectedFieldsOptions selectedOptions)
                    {
                        var selector = selectedOptions.GetFieldSelector();

                        foreach (Field field in doc.Form.Fields)
                            if (selector(field))
                                field.Flatten();
                    }

                    // Runs after flattening and before saving; it also runs when the options are
                    // another FormFlattenerOptions subtype that flattened nothing.
                    doc.Form.FillAndSign();
                    doc.Save(output);

                    return new ResultContainer
                    {
                        ResultCollection = { new FileResult(output) }
                    };
                }
            }
            // Reached only when the options have no file input.
            throw new ArgumentException(ResourceStrings.GetString(936967453));
        }
    }
}
