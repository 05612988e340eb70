/*
 * Exports form field values from input files into one text file as delimiter-separated rows.
 * Process accepts only the values-to-CSV options. ProcessValuesToCsv checks for a file output and
 * hands its path to ProcessValuesToCsvCreateCsv. That method opens each input for extraction and
 * writes one line per input.
 */
using System;
using System.IO;
using System.Text;

namespace DraneZo.LowCode;

public sealed class FormExporter : IPlugin
{
    public ResultContainer Process(IPluginOptions options)
    {
        if (options == null)
        {
            throw new ArgumentException(ResourceStrings.GetString(-292686583), ResourceStrings.GetString(-292989317));
        }

        if (options is FormExporterValuesToCsvOptions valuesToCsvOptions)
        {
            return ProcessValuesToCsv(valuesToCsvOptions);
        }

        throw new InvalidOperationException(ResourceStrings.GetString(-292989728));
    }

    private ResultContainer ProcessValuesToCsv(FormExporterValuesToCsvOptions options)
    {
        if (!options.HasOutput())
        {
            throw new ArgumentException(ResourceStrings.GetString(-292989298));
        }

        if (options.Outputs[0] is FileDataSource fileOutput)
        {
            string path = fileOutput.Path;
            ProcessValuesToCsvCreateCsv(options, path);

            return new ResultContainer
            {
                ResultCollection =
                {
                    new FileResult(path)
                }
            };
        }

        throw new ArgumentException(ResourceStrings.GetString(-292989440));
    }

    private static void ProcessValuesToCsvCreateCsv(FormExporterValuesToCsvOptions options, string path)
    {
        // The writer opens in append mode, so rows from earlier runs stay in the file and the new
        // rows follow them.
        using var streamWriter = new StreamWriter(path, append: true);
        foreach (var dataSource in options.Inputs)
        {
            StringBuilder builder = new StringBuilder();
            using Document document = new Document((dataSource as FileDataSource).Path);
            document.SetParserMode(DocumentAction.ParsingForExtraction);
            SelectField selectField = options.GetSelector();
            char delimeter = options.GetDelimiter();
            Forms.Field[] fields = document.Form.Fields;
            for (int i = 0; i < fields.Length; i++)
            {
                var field = fields[i];
                if (selectField(field))
                {
                    // Each selected value is followed by the delimiter, and the last delimiter is
                    // cut below; for values "x" and "y" with ',' the builder holds "x,y," and the
                    // line becomes "x,y".
                    builder.Append($"{field.Value}{delimeter}");
                }
            }
            // When no field is selected, the builder stays empty and an empty line is written for
            // that input.
            if (builder.Length > 0)
            {
                builder.Length -= 1;
            }
            streamWriter.WriteLine(builder);
        }
    }
}
