/*
 * Exports form data from input documents, either as CSV rows of field values or as JSON. Process
 * routes by concrete options type: CSV options go to ExtractValuesToCsv, JSON options go to
 * ExportToJson, and anything else throws. The CSV path reads every input file and writes one line
 * of selected values per document into a single output file. The JSON path pairs input i with
 * output i and opens each input from a file or a stream. It then writes the selected fields
 * through Form.ExportToJson into a file it creates or into the caller's stream.
 */
using DraneZo.Annotations;
using DraneZo.Forms;
using DraneZo.Operators;
using System;
using System.IO;
using System.Text;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents a form exporter.
    /// </summary>
    public sealed class FormExporter : IPlugin
    {
        /// <summary>
        /// Processes the form exporter options and returns the result.
        /// </summary>
        /// <param name="options">The form exporter options.</param>
        /// <returns>The result.</returns>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
                throw new ArgumentException(Exceptions.nullArgException, Exceptions.nullArg_options);

            FormExporterValuesToCsvOptions toTextOptions = options as FormExporterValuesToCsvOptions;
            if (toTextOptions != null)
                return ExtractValuesToCsv(toTextOptions);

            FormExporterToJsonOptions toJsonOptions = options as FormExporterToJsonOptions;
            if (toJsonOptions != null)
                return ExportToJson(toJsonOptions);

            throw new InvalidOperationException(Exceptions.invalidFormOptions);
        }

        /// <summary>
        /// Extracts the form fields to a CSV file.
        /// </summary>
        /// <param name="exporterOptions">The form exporter options.</param>
        /// <returns>A result container.</returns>
        private ResultContainer ExtractValuesToCsv(FormExporterValuesToCsvOptions exporterOptions)
        {
            // CSV export needs all inputs to be files and at least one output. Only the first
            // output is used, and it must be a file path.
            if (!exporterOptions.AllInputsAreFiles() || exporterOptions.Outputs.Count == 0)
                throw new ArgumentException(Exceptions.rejectedOutput);
            if (!(exporterOptions.Outputs[0] is FileDataSource outputSource))
                throw new ArgumentException(Exceptions.invalidOutputInterface);

            string result = outputSource.Path;
            CreateCsv(exporterOptions, result);
            ResultContainer container = new ResultContainer();
            container.ResultCollection.Add(new FileResult(result));
            return container;
        }

        private static void CreateCsv(FormExporterValuesToCsvOptions exporterOptions, string path)
        {
            // The writer opens in append mode, so new rows follow any text already in the file
            // instead of replacing it.
            using (StreamWriter streamWriter = new StreamWriter(path, true))
            {
                foreach (IDataSource dataSource in exporterOptions.Inputs)
                {
                    StringBuilder line = new StringBuilder();
                    // This cast relies on the AllInputsAreFiles check in ExtractValuesToCsv.
                    FileDataSource fileDataSource = (FileDataSource)dataSource;
                    using (Document doc = new Document(fileDataSource.Path))
                    {
                        doc.SetFormSaveMode(CacheEntry.ReadOnly);
                        SelectField selectField = exporterOptions.GetSelectField();
                        char delimeter = exporterOptions.GetDelimiter();
                        var fieldsArr = doc.Form.Fields;
                        for (int i = 0; i < fieldsArr.Length; i++)
                        {
                            var field = fieldsArr[i]; 
                            // Each selected value is followed by the delimiter. For values A and B
                            // with a comma delimiter, the builder holds "A,B,".
                            if (selectField(field))
                                line.Append(field.Value + delimeter);
                        }
                        // Drops that trailing delimiter. A document with no selected fields still
                        // writes an empty line, keeping one line per input.
                        if (line.Length > 0) line.Length -= 1;
                        streamWriter.WriteLine(line); 
                    }
                }
            }
        }

        /// <summary>
        /// Exports the form fields to a JSON file.
        /// </summary>
        /// <param name="exporterOptions">The form exporter options.</param>
        /// <returns>A result container.</returns>
        private ResultContainer ExportToJson(FormExporterToJsonOptions exporterOptions)
        {
            // Inputs and outputs are matched by index, so their counts must be equal.
            if (exporterOptions.Inputs.Count != exporterOptions.Outputs.Count)
                throw new InvalidOperationException(Exceptions.inequalInputsOutputs);

            ResultContainer container = new ResultContainer();
            for (int i = 0; i < exporterOptions.Inputs.Count; i++)
            {
                IDataSource inputSource = exporterOptions.Inputs[i];
                IDataSource outputSource = exporterOptions.Outputs[i];
                Stream outStream = GetDataStream(outputSource);
                // File outputs are opened here, so only they are disposed by this method. A
                // caller's stream is left open for the caller to use.
                bool isFileStreamOpened = outputSource.DataType == DataType.File;

                try
                {
                    ExportFieldsToJson(exporterOptions, inputSource, outStream);
                }
                catch
                {
                    // On failure, the created file stream is closed before the exception is
                    // rethrown, so the file handle is released.
                    if (isFileStreamOpened)
                        outStream.Dispose();
                    throw;
                }

                if (isFileStreamOpened)
                {
                    outStream.Dispose();
                    FileDataSource fileOutput = (FileDataSource)outputSource;
                    container.ResultCollection.Add(new FileResult(fileOutput.Path));
                }
                else
                {
                    StreamDataSource streamOutput = (StreamDataSource)outputSource;
                    // The stream result wraps the caller's own stream, which now holds the
                    // exported JSON.
                    container.ResultCollection.Add(new StreamResult(streamOutput.Data));
                }
            }
            return container;
        }

        private static void ExportFieldsToJson(FormExporterToJsonOptions exporterOptions, IDataSource inputSource, Stream outStream)
        {
            using (Document doc = GetDocument(inputSource))
            {
                ExportFieldsToJsonOptions options = new ExportFieldsToJsonOptions();
                options.WriteIndented = exporterOptions.WriteIndented;
                options.ExportPasswordValue = exporterOptions.ExportPasswordValue;
                // Without a selector, FieldSelector is left unset. The lambda fetches the selector
                // again for each field it checks.
                if (exporterOptions.GetSelectField() != null)
                    options.FieldSelector = (Field field) => exporterOptions.GetSelectField().Invoke(field);
                doc.SetFormSaveMode(CacheEntry.ReadOnly);
                doc.Form.ExportToJson(outStream, options);
            }
        }

        private static Document GetDocument(IDataSource input)
        {
            // File sources open by path and stream sources from their Data; any other source type
            // throws invalidInputInterface.
            if (input is FileDataSource fileInput)
                return new Document(fileInput.Path);
            else if (input is StreamDataSource streamInput)
                return new Document(streamInput.Data);
            else
                throw new ArgumentException(Exceptions.invalidInputInterface);
        }

        private static Stream GetDataStream(IDataSource dataSource)
        {
            // FileMode.Create makes a new file or truncates an existing one, so each JSON export
            // replaces the earlier content, unlike the CSV append.
            if (dataSource.DataType == DataType.File)
                return new FileStream(((FileDataSource)dataSource).Path, FileMode.Create, FileAccess.Write);
            else if (dataSource.DataType == DataType.Stream)
                return ((StreamDataSource)dataSource).Data;
            else
                throw new ArgumentException(Exceptions.invalidOutputInterface);
        }
    }
}
