using System;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Class for converting from pdf to excel *.xls format and many more. Converter class is based on Low code API converter features but supports
    /// Saveoptions and very much using same functionality.
    /// </summary>
    /// <example>
    /// Example. Convert from pdf to xlsm with additional save options:
    /// <code lang="cs">
    /// Pdf to xlsm conversion with additional save options.
    /// PdfToXlsOptions options = new PdfToXlsOptions.(Input,Output);
    ///options.MinimizeTheNumberOfWorksheets = true;
    ///options.InsertBlankColumnAtFirst = true;
    ///options.Format = PdfToXlsOptions.ExcelFormat.XLSM;
    ///XlsConverter converter = new XlsConverter();
    ///ResultContainer container = converter.Process(options);
    ///     </code>
    /// </example>
    public sealed class XlsConverter : IPlugin
    {
        /// <summary>
        /// Performs processing to convert the PDF document to XLS (and other formats) and returns the result.
        /// </summary>
        /// <param name="options"></param>
        /// <returns>Resulting file that contains PDF converted to XLS/XLSM/XLS/CSV/XLSX/ODS format.</returns>
        /// <exception cref="ArgumentException">Is thrown if options parameter equal to null.</exception>
        /// <exception cref="InvalidOperationException">Is thrown if parameter options is of wrong type.</exception>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new ArgumentException(PluginMessages.ErrorParameterCantBeNull, nameof(options));
            }

            if (options is PdfToXlsOptions pdfToXlsOptions)
            {
                return ProcessPdfToXlsOperation(pdfToXlsOptions);
            }

            throw new InvalidOperationException(PluginMessages.UnsupportedOptionsType);
        }

        /// <summary>
        /// Releases all resources used by the current instance of the XlsConverter class.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Handles conversion between pdf to excel documents.
        /// </summary>
        /// <param name="options">Options for saving.</param>
        /// <returns>ResultContainer that contains result after conversion.</returns>
        private ResultContainer ProcessPdfToXlsOperation(PdfToXlsOptions options)
        {
            ResultContainer result = new ResultContainer();

            // Only the two worksheet flags and the format are copied from the plugin options;
            // other ExcelSaveOptions keep their defaults.
            ExcelSaveOptions excelSaveOptions = new ExcelSaveOptions { MinimizeTheNumberOfWorksheets = options.MinimizeTheNumberOfWorksheets, InsertBlankColumnAtFirst = options.InsertBlankColumnAtFirst };

            PdfToXlsOptions.ExcelFormat format = options.Format;
            // The format is mapped by member name. Every PdfToXlsOptions.ExcelFormat member needs
            // a member of the same name in ExcelSaveOptions.ExcelFormat, or Enum.Parse throws
            // ArgumentException.
            excelSaveOptions.Format = (ExcelSaveOptions.ExcelFormat)Enum.Parse(typeof(ExcelSaveOptions.ExcelFormat), format.ToString());
            Stream[] inputStreams = new Stream[options.Inputs.Count];

            for (int i = 0; i < options.Inputs.Count; i++)
            {
                inputStreams[i] = options.OpenInputStream(i);
                if (options.Inputs[i].DataType == DataType.File)
                {
                    inputStreams[i].Dispose();
                }
            }

            string newExtension = GetFileExtension(options.Format);

            for (int i = 0; i < options.Inputs.Count; i++)
            {
                // Outputs is indexed by input position, so there must be at least as many outputs
                // as inputs.
                if (options.Outputs[i].DataType == DataType.File)
                {
                    FileDataSource dataSource = (FileDataSource)options.Outputs[i];
                    // The check ignores case, so "out.XLSX" matches ".xlsx" and keeps its path.
                    if (!dataSource.Path.EndsWith("." + newExtension, StringComparison.OrdinalIgnoreCase))
                    {
                        // A path without the expected extension is kept whole, with
                        // PluginMessages.TestingString and the extension appended after it.
                        string newPath = dataSource.Path + PluginMessages.TestingString + newExtension;
                        // Replacing the entry in the options makes the opened stream and the
                        // reported FileResult use the adjusted path.
                        options.Outputs[i] = new FileDataSource(newPath);
                    }
                }
            }

            for (int i = 0; i < options.Inputs.Count; i++)
            {
                IDataSource input = options.Inputs[i];
                Document doc = null;
                // Only File and Stream inputs are converted. Any other type leaves doc null, so
                // that input produces no result entry.
                switch (input.DataType)
                {
                    case DataType.File:
                        doc = new Document(((FileDataSource)input).Path);
                        break;
                    case DataType.Stream:
                        doc = new Document(((StreamDataSource)input).Data);
                        break;
                }

                if (doc != null)
                {
                    using (doc)
                    {
                        doc.ExtendSDKUsage(CacheEntry.XlsConverter);
                        Stream output = options.OpenOutputStream(i);
                        try
                        {
                            // Export finishes before the result is created, so a failed export
                            // adds nothing for this item.
                            ExcelExporter.Export(doc, output, excelSaveOptions);
                            IOperationResult operationResult = null;
                            switch (options.Outputs[i].DataType)
                            {
                                case DataType.File:
                                    operationResult = new FileResult(((FileDataSource)options.Outputs[i]).Path);
                                    break;
                                case DataType.Stream:
                                    operationResult = new StreamResult(output);
                                    break;
                            }

                            result.ResultCollection.Add(operationResult);
                        }
                        finally
                        {
                            if (options.Outputs[i].DataType != DataType.Stream)
                            {
                                output.Dispose();
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the file extension from ExcelFormat.
        /// </summary>
        /// <param name="format">The save format.</param>
        /// <returns>The file extension as string.</returns>
        private string GetFileExtension(PdfToXlsOptions.ExcelFormat format)
        {
            switch (format)
            {
                case PdfToXlsOptions.ExcelFormat.XLSX:
                    return ".xlsx";
                case PdfToXlsOptions.ExcelFormat.CSV:
                    return ".csv";
                case PdfToXlsOptions.ExcelFormat.XLSM:
                    return ".xlsm";
                case PdfToXlsOptions.ExcelFormat.ODS:
                    return ".ods";
                case PdfToXlsOptions.ExcelFormat.XMLSpreadSheet2003:
                    return ".xml";
                // Any format not listed above falls back to the .xlsx extension.
                default:
                    return ".xlsx";
            }
        }
    }
}
