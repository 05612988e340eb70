/*
 * Exports form field values from one or more input documents to a CSV file. Process accepts only
 * FormExporterValuesToCsvOptions. The instance method checks the inputs and the output and returns
 * the output path. The static overload writes one line for each input document, in input order.
 */
using System;
using System.IO;
using System.Linq;

namespace DraneZo.LowCode;

/// <summary>
/// Performs the export of forms to a csv file.
/// </summary>
public sealed class FormExporter : IPlugin
{
    /// <summary>
    /// Runs <see cref="FormExporter"/>.
    /// </summary>
    /// <param name="options">Options to run plugin.</param>
    public ResultContainer Process(IPluginOptions options)
    {
        if (options == null)
        {
            throw new ArgumentException(ExceptionMessage.ArgumentCantBeNull, nameof(options));
        }

        // Export Values To CSV
        if (options is FormExporterValuesToCsvOptions valuesToCsvOptions)
        {
            return ProcessValuesToCsv(valuesToCsvOptions);
        }

        throw new InvalidOperationException(ExceptionMessage.InvalidOperationOptions);
    }

    private ResultContainer ProcessValuesToCsv(FormExporterValuesToCsvOptions options)
    {
        // Every input must be a file and at least one output must exist, and only the first output
        // is used.
        if (!options.AllInputsAreFiles() || options.Outputs.Count == 0)
        {
            throw new ArgumentException(ExceptionMessage.OutputMissing);
        }

        if (options.Outputs[0] is not FileDataSource output)
        {
            throw new ArgumentException(ExceptionMessage.InputMissing);
        }

        string outPath = output.Path;
        ProcessValuesToCsv(options, outPath);
        return new ResultContainer
        {
            ResultCollection = { new FileResult(outPath) }
        };
    }

    private static void ProcessValuesToCsv(FormExporterValuesToCsvOptions options, string outPath)
    {
        // The writer opens in append mode, so rows from earlier runs stay in the file and new rows
        // follow them.
        using var sr = new StreamWriter(outPath, true);

        // Process each document
        foreach (var dataSource in options.Inputs)
        {
            var str = new System.Text.StringBuilder();
            using Document document = new Document((dataSource as FileDataSource).Path);
            document.OptimizeResources(DocumentFlags.PreserveContents);
            var selectField = options.GetSelectField();
            char delimeter = options.GetDelimiter();
            var fields = document.Form.Fields;
            for (int i = 0; i < fields.Length; i++)
            {
                Field field = fields[i];
                if (!selectField(field))
                {
                    continue;
                }

                // A delimiter follows each selected value, so values "a" and "b" with ',' build
                // "a,b,".
                str.Append(field.Value + delimeter);
            }

            // Remove the last delimiter
            if (str.Length > 0)
            {
                // This drops the trailing delimiter, giving "a,b". If no field was selected the
                // builder is empty, and an empty line is still written for that document.
                str.Length -= 1;
            }

            sr.WriteLine(str);
        }
    }
}
