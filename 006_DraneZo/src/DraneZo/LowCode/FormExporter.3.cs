/*
 * Exports form field values from one or more input documents into a single CSV file. Process
 * accepts only FormExporterValuesToCsvOptions, and the export needs every input to be a file and
 * at least one output. For each input, in order, the values of the fields the selector accepts are
 * joined with the delimiter and written as one line.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using DraneZo.Forms;

namespace DraneZo.LowCode
{
    public sealed class FormExporter : IPlugin
    {
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
                throw new ArgumentException(ResourceStrings.GetString(937188231), ResourceStrings.GetString(936967794));

            if (options is FormExporterValuesToCsvOptions toCsvOptions)
                return ExportFormValueToCsv(toCsvOptions);

            throw new InvalidOperationException(ResourceStrings.GetString(936967653));
        }

        private ResultContainer ExportFormValueToCsv(FormExporterValuesToCsvOptions options)
        {
            if (options.AllInputsAreFiles() && options.Outputs.Count > 0)
            {
                // Only the first output is used.
                var output = (options.Outputs[0] as FileDataSource)?.Path ?? throw new ArgumentException(ResourceStrings.GetString(936967813));
                AddFormValuesToCsv(options, output);

                return new ResultContainer
                {
                    ResultCollection = { new FileResult(output) }
                };
            }
            throw new ArgumentException(ResourceStrings.GetString(936967695));
        }

        private static void AddFormValuesToCsv(FormExporterValuesToCsvOptions options, string output)
        {
            // The writer opens in append mode, so lines are added after any existing file content
            // rather than replacing it.
            using (StreamWriter outputFile = new StreamWriter(output, true))
            {
                foreach (var input in options.Inputs)
                {
                    StringBuilder strBuilder = new StringBuilder();

                    using Document doc = new Document((input as FileDataSource).Path);
                    doc.SetProcessingLevel(ProcessingLevel.FormExporter);

                    var checkField = options.GetFieldSelector();
                    var delimeter = options.GetDelimiter();
                    Field[] fields = doc.Form.Fields;

                    for (int i = 0; i < fields.Length; i++)
                    {
                        var field = fields[i];
                        if (checkField(field))
                            strBuilder.Append(field.Value + delimeter);
                    }

                    // Drops the trailing delimiter, which is a single char: values a and b build
                    // a,b, and this trims it to a,b. A document with no selected fields writes an
                    // empty line.
                    if (strBuilder.Length > 0)
                        strBuilder.Length -= 1;

                    outputFile.WriteLine(strBuilder);
                }
            }
        }
    }
}
