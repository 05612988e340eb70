/*
 * Exports form data from documents in one of two formats, chosen by the options subtype. CSV
 * export opens every input file and appends one line of selected field values per document to the
 * file named by the first output. JSON export pairs each input with the output at the same index,
 * opens the input from a path or a stream, and writes the form's JSON either into a file stream it
 * creates or into the caller's stream. Each document has the FormExporter license flag bound
 * before its fields are read, and is disposed once its export finishes.
 */
using DraneZo.Forms;
using System;
using System.IO;
using System.Text;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Provides the functionality of the Forms API.
    /// </summary>
    public sealed class FormExporter : IPlugin
    {
        /// <summary>
        /// Processes the operation specified by the options.
        /// </summary>
        /// <param name="options">The options defining the operation (must be FormExporterValuesToCsvOptions or FormExporterToJsonOptions)).</param>
        /// <returns>Result of the operation.</returns>
        /// <exception cref="ArgumentException">Thrown when the options is null or the input or options are not supported.</exception>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new ArgumentException(ExceptionMessages.ArgIsNull, nameof(options));
            }

            // Only the two concrete export option types are accepted; any other type ends in
            // InvalidOperationException.
            if (options is FormExporterValuesToCsvOptions exportFormValueToCsvOptions)
            {
                return ProcessExportFormValueToCsv(exportFormValueToCsvOptions);
            }
            if (options is FormExporterToJsonOptions exportFormToJsonOptions)
            {
                return ProcessExportFormToJson(exportFormToJsonOptions);
            }
            throw new InvalidOperationException(ExceptionMessages.UnsupportedOptions);
        }

        private ResultContainer ProcessExportFormValueToCsv(FormExporterValuesToCsvOptions exportFormValueToCsvOptions)
        {
            // An input that is not a file and an empty output list raise the same
            // InvalidOutputsCount error; any outputs after the first are ignored.
            if (!exportFormValueToCsvOptions.AllInputsAreFiles() || exportFormValueToCsvOptions.Outputs.Count == 0)
            {
                throw new ArgumentException(ExceptionMessages.InvalidOutputsCount);
            }

            if (exportFormValueToCsvOptions.Outputs[0] is not FileDataSource fileOutput)
            {
                throw new ArgumentException(ExceptionMessages.UnsupportedOutputOptions);
            }

            string savePath = fileOutput.Path;
            ExportFormValueToCsv(exportFormValueToCsvOptions, savePath);
            return new ResultContainer { ResultCollection = { new FileResult(savePath) } };
        }

        private static void ExportFormValueToCsv(FormExporterValuesToCsvOptions exportFormValueToCsvOptions, string savePath)
        {
            // Because append is true, the target file keeps its existing content and each export
            // adds lines at the end; one writer stays open across all inputs.
            using var fileWriter = new StreamWriter(savePath, append: true);
            foreach (var input in exportFormValueToCsvOptions.Inputs)
            {
                StringBuilder sb = new StringBuilder();
                using Document document = new Document((input as FileDataSource)!.Path);
                document.BindLicense(ProcessingFlags.FormExporter);
                var fields = document.Form.Fields;
                SelectField selectField = exportFormValueToCsvOptions.GetSelector();
                char delimeter = exportFormValueToCsvOptions.GetDelimiter();
                for (int i = 0; i < fields.Length; i++)
                {
                    var field = fields[i];
                    if (selectField(field))
                    {
                        // Each accepted value is followed by the delimiter, in the order the
                        // fields appear in the collection.
                        sb.Append(field.Value + delimeter);
                    }
                }

                // Drops the trailing delimiter: values "a" and "b" with ',' build "a,b," and
                // become "a,b". If no field matched, the builder stays empty and an empty line is
                // written for that document.
                if (sb.Length > 0)
                {
                    sb.Length -= 1;
                }

                fileWriter.WriteLine(sb);
            }
        }

        private ResultContainer ProcessExportFormToJson(FormExporterToJsonOptions exportFormToJsonOptions)
        {
            // Inputs and outputs are paired by index, so the counts must match; two inputs with
            // one output fail before any document is opened.
            if (exportFormToJsonOptions.Inputs.Count != exportFormToJsonOptions.Outputs.Count)
            {
                throw new InvalidOperationException(ExceptionMessages.InvalidOutputsCount);
            }

            ResultContainer resultContainer = new ResultContainer();

            for (int i = 0; i < exportFormToJsonOptions.Inputs.Count; i++)
            {
                var input = exportFormToJsonOptions.Inputs[i];
                var output = exportFormToJsonOptions.Outputs[i];

                // An unsupported output type throws here, before the try, so nothing is opened for
                // it; outputs written in earlier iterations stay as they are.
                Stream saveStream = GetSaveStream(output);
                bool isFileOutput = output.DataType == DataType.File;

                try
                {
                    ExportFormFieldsToJson(exportFormToJsonOptions, input, saveStream);
                }
                catch
                {
                    // Only streams this class created are disposed; a stream supplied by the
                    // caller is left open, on failure as on success.
                    if (isFileOutput)
                    {
                        saveStream.Dispose();
                    }
                    throw;
                }

                if (isFileOutput)
                {
                    saveStream.Dispose();
                    FileDataSource fileDataSource = (FileDataSource)output;
                    resultContainer.ResultCollection.Add(new FileResult(fileDataSource.Path));
                }
                else
                {
                    StreamDataSource streamDataSource = (StreamDataSource)output;
                    // The result carries the caller's own stream, which now contains the exported
                    // JSON.
                    resultContainer.ResultCollection.Add(new StreamResult(streamDataSource.Data));
                }
            }
            return resultContainer;
        }

        private static void ExportFormFieldsToJson
          (FormExporterToJsonOptions exportFormToJsonOptions, IDataSource input, Stream saveStream)
        {
            using Document document = GetDocument(input);

            ExportFieldsToJsonOptions exportFieldsToJsonOptions = new ExportFieldsToJsonOptions();

            exportFieldsToJsonOptions.WriteIndented = exportFormToJsonOptions.WriteIndented;
            exportFieldsToJsonOptions.ExportPasswordValue = exportFormToJsonOptions.ExportPasswordValue;
            // FieldSelector is set only when a selector was given, so the export options' default
            // applies otherwise; the lambda fetches the selector on each call, and that getter
            // returns the same readonly value every time.
            if (exportFormToJsonOptions.GetSelector() != null)
            {
                exportFieldsToJsonOptions.FieldSelector = field => exportFormToJsonOptions.GetSelector()(field);
            }

            document.BindLicense(ProcessingFlags.FormExporter);
            document.Form.ExportToJson(saveStream, exportFieldsToJsonOptions);
        }

        private static Document GetDocument(IDataSource input)
        {
            if (input is FileDataSource fileDataSource)
            {
                return new Document(fileDataSource.Path);
            }
            if (input is StreamDataSource streamDataSource)
            {
                return new Document(streamDataSource.Data);
            }
            // Reached for any input that is neither a file nor a stream source; it is raised
            // inside the try in ProcessExportFormToJson, so a file stream already created is still
            // closed.
            throw new ArgumentException(ExceptionMessages.UnsupportedInputOptions);
        }

        private static Stream GetSaveStream(IDataSource output)
        {
            // FileMode.Create creates the file or truncates an existing one, so JSON output
            // replaces earlier content, whereas CSV export appends.
            return output.DataType switch
            {
                DataType.File => new FileStream(((FileDataSource)output).Path, FileMode.Create, FileAccess.Write),
                DataType.Stream => ((StreamDataSource)output).Data,
                _ => throw new ArgumentException(ExceptionMessages.UnsupportedInputOptions),
            };
        }
    }
}
