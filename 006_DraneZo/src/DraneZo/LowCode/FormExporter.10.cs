/*
 * Exports the values of selected form fields from one or more PDF files as delimited text, writing
 * one line per input document to a single output file. Process accepts only
 * FormExporterValuesToCsvOptions. The handler validates the options and requires Outputs[0] to be
 * a FileDataSource, then WriteValuesToCsv reads each input using the options' selector and
 * delimiter.
 */
using System;
using System.IO;
using System.Text;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Form exporter plugin class.
    /// Designed to export form fields.
    /// Supported document formats: PDF.
    /// Supported plugin options: FormExporterValuesToCsv.
    /// Supported number of inputs: 1, 2, 3, ... .
    /// Supported number of outputs: 1.
    /// </summary>
    public sealed class FormExporter : IPlugin
    {
        /// <inheritdoc/>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new ArgumentException(ResourceStrings.GetString(644392990), ResourceStrings.GetString(644664107));
            }

            if (options is FormExporterValuesToCsvOptions valuesToCsvOptions)
            {
                return HandleExportValuesToCsc(valuesToCsvOptions);
            }

            throw new InvalidOperationException(ResourceStrings.GetString(644664752));
        }

        private ResultContainer HandleExportValuesToCsc(FormExporterValuesToCsvOptions options)
        {
            if (!options.CorrectParamsForExport())
            {
                throw new ArgumentException(ResourceStrings.GetString(644664158));
            }

            if (options.Outputs[0] is not FileDataSource fileDataSource)
            {
                throw new ArgumentException(ResourceStrings.GetString(644664016));
            }

            string outputPath = fileDataSource.Path;

            WriteValuesToCsv(options, outputPath);

            return new ResultContainer { ResultCollection = { new FileResult(outputPath) } };
        }

        /// <summary>
        /// The writer opens the file in append mode, so existing content is kept and the new rows
        /// follow it.
        /// </summary>
        private static void WriteValuesToCsv(FormExporterValuesToCsvOptions options, string outputPath)
        {
            using StreamWriter outputStream = new(outputPath, true);
            StringBuilder dataPerDocument = null;
            foreach (var input in options.Inputs)
            {
                // Each input is cast to FileDataSource and opened, and its document is disposed at
                // the end of this iteration, before the next input is opened.
                dataPerDocument = new StringBuilder();
                using Document doc = new(((FileDataSource)input).Path);
                doc.SetProcessingMode(DocumentProcessingMode.FormsExport);
                SelectField selector = options.GetSelectField();
                char delimeter = options.GetDelimiter();
                Forms.Field[] fields = doc.Form.Fields;
                foreach (Forms.Field field in fields)
                {
                    if (selector(field))
                    {
                        // A null Value concatenates as an empty string, which leaves an empty
                        // column. For example, selected values "x" and "y" with ',' build "x,y,"
                        // here.
                        dataPerDocument.Append(field.Value + delimeter);
                    }
                }

                // Drops the trailing delimiter, so "x,y," becomes "x,y". When no field was
                // selected the builder is empty and an empty line is written.
                if (dataPerDocument.Length > 0)
                {
                    dataPerDocument.Length -= 1;
                }

                outputStream.WriteLine(dataPerDocument);
            }
        }
    }
}
