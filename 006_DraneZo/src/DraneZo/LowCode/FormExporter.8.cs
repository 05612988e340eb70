/*
 * Exports form data from PDF documents, either as delimited values into one text file or as one
 * JSON output per input. Process picks the path from the options type. Both paths open each input
 * from a file path or a stream through GetInputDocument, record plugin usage, and filter fields
 * with the options' SelectField. File outputs are created and closed here, while stream outputs
 * are written to and handed back in the result.
 */
using System;
using System.IO;
using System.Text;
using DraneZo.Forms;
using DraneZo.Runtime;

namespace DraneZo.LowCode;

/// <summary>
/// Performs processes connected with PDF forms.
/// </summary>
public sealed class FormExporter : IPlugin
{
    /// <inheritdoc />
    public ResultContainer Process(IPluginOptions options)
    {
        if (options == null)
        {
            throw new ArgumentException(ExceptionMessages.ParameterNotSelected, nameof(options));
        }

        if (options is FormExporterValuesToCsvOptions valuesToCsvOptions)
        {
            return ValuesToCsv(valuesToCsvOptions);
        }

        if (options is FormExporterToJsonOptions toJsonOptions)
        {
            return ExportToJson(toJsonOptions);
        }

        throw new InvalidOperationException(ExceptionMessages.OptionTypeDoesNotMatchExceptPluginOption);
    }
    
    private ResultContainer ValuesToCsv(FormExporterValuesToCsvOptions options)
    {
        // CSV export needs the output check to pass and writes to Outputs[0], which must be a
        // file; every input is written into that one file.
        if (!options.CheckOutputsCount())
        {
            throw new ArgumentException(ExceptionMessages.InputCanOnlyHaveOneOutput);
        }
        
        if (options.Outputs[0] is FileDataSource outputPath)
        {
            var filePath = outputPath.Path;
            ExportToCsv(options, filePath);

            return new ResultContainer
            {
                ResultCollection =
                {
                    new FileResult(filePath)
                }
            };
        }

        throw new ArgumentException(ExceptionMessages.InvalidDataSourceType);
    }

    /// <summary>
    /// The writer opens the file in append mode, so rows go after any existing content, one line
    /// per input document in input order.
    /// </summary>
    private static void ExportToCsv(FormExporterValuesToCsvOptions options, string filePath)
    {
        using StreamWriter outputFile = new StreamWriter(filePath, true);
        
        foreach (var data in options.Inputs)
        {
            var stringBuilder = new StringBuilder();
            using Document document = GetInputDocument(data);
            document.TrackPluginUsage(CachedResource.FormExporter);
            
            var selector = options.GetSelectField();

            var fields = document.Form.Fields;
            var delimiter = options.GetDelimiter();

            // Each selected field's value is followed by the delimiter, and the last delimiter is
            // dropped afterwards by shortening the builder. Example: values "a" and "b" with ','
            // give "a,b," and then "a,b".
            for (int i = 0; i < fields.Length; i++)
            {
                var field = fields[i];
                    
                if (selector(field))
                {
                    stringBuilder.Append(field.Value + delimiter);
                }
            }

            // When no field is selected the builder stays empty and an empty line is written for
            // that document.
            if (stringBuilder.Length > 0)
            {
                stringBuilder.Length--;
            }

            outputFile.WriteLine(stringBuilder);
        }
    }
    
    private ResultContainer ExportToJson(FormExporterToJsonOptions options)
    {
        // Inputs and outputs are paired by index, so their counts must match.
        if (options.Inputs.Count != options.Outputs.Count)
        {
            throw new InvalidOperationException(ExceptionMessages.CountOfOutputsAndInputsIsNotEqual);
        }

        var resultContainer = new ResultContainer();

        for (int i = 0; i < options.Inputs.Count; i++)
        {
            var input = options.Inputs[i];
            var output = options.Outputs[i];

            // The output stream is opened before the try, so a failure while opening it is not
            // handled by the catch below.
            var outputStream = GetOutputStream(output);
            var outputIsFile = output.DataType == DataType.File;

            // On failure, a file stream created here is closed before the exception is rethrown; a
            // stream output is left open.
            try
            {
                ExportToJson(options, input, outputStream);
            }
            catch
            {
                if (outputIsFile)
                {
                    outputStream.Dispose();
                }

                throw;
            }
            
            // After success the file stream is closed and its path reported; a stream output stays
            // open and is returned as a StreamResult.
            if (outputIsFile)
            {
                outputStream.Dispose();
                var outputFilePath = (FileDataSource) output;
                resultContainer.ResultCollection.Add(new FileResult(outputFilePath.Path));
            }
            else
            {
                var outputFilePath = (StreamDataSource) output;
                resultContainer.ResultCollection.Add(new StreamResult(outputFilePath.Data));
            }
        }

        return resultContainer;
    }

    private static void ExportToJson(FormExporterToJsonOptions options, IDataSource input, Stream outputStream)
    {
        using var inputDocument = GetInputDocument(input);

        var jsonOptions = new ExportFieldsToJsonOptions
        {
            WriteIndented = options.WriteIndented,
            ExportPasswordValue = options.ExportPasswordValue
        };

        // Without a selector, FieldSelector is left unset on the JSON options; with one, a lambda
        // forwards each field to it.
        if (options.GetSelectField() != null)
        {
            jsonOptions.FieldSelector = (field) =>
                options.GetSelectField()(field);
        }

        inputDocument.TrackPluginUsage(CachedResource.FormExporter);
        inputDocument.Form.ExportToJson(outputStream, jsonOptions);
    }

    /// <summary>
    /// Only file and stream sources are accepted; any other source throws.
    /// </summary>
    private static Document GetInputDocument(IDataSource input)
    {
        if (input is FileDataSource fileData)
        {
            return new Document(fileData.Path);
        }
        
        if (input is StreamDataSource streamData)
        {
            return new Document(streamData.Data);
        }

        throw new ArgumentException(ExceptionMessages.InvalidDataSourceType);
    }

    /// <summary>
    /// File outputs get a new FileStream with FileMode.Create, replacing any existing file; stream
    /// outputs return the stream from the data source as is.
    /// </summary>
    private static Stream GetOutputStream(IDataSource output)
    {
        return output.DataType == DataType.File
            ? new FileStream(((FileDataSource) output).Path, FileMode.Create, FileAccess.Write)
            : output.DataType == DataType.Stream
                ? ((StreamDataSource) output).Data
                : throw new ArgumentException(ExceptionMessages.InvalidDataSourceType);
    }
}
