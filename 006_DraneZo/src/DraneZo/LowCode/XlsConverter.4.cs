/*
 * Converts each input PDF into a spreadsheet file or stream, using one set of Excel save options
 * for all inputs. ProcessPdfToXls first appends the format's extension to any file output that
 * lacks it. It then opens each input, saves it to the output at the same index and records a file
 * or stream result. Outputs must hold at least as many entries as Inputs, since both loops index
 * Outputs by the input's position.
 */
using System;
using DraneZo.Plugins;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Plugin for converting pdf documents to excel format.
    /// </summary>
    /// <example>
    /// <code>
    /// XlsConverter converter = new XlsConverter();
    /// PdfToXlsOptions pdfToXlsOptions = new PdfToXlsOptions();
    ///
    /// // Convert specified .PDF file to Excel file
    /// pdfToXlsOptions.AddInput(new FileDataSource("sample1.pdf"));
    /// pdfToXlsOptions.AddOutput(new FileDataSource("sample1.xls"));
    /// pdfToXlsOptions.Format = PdfToXlsOptions.ExcelFormat.XLSX;
    /// pdfToXlsOptions.MinimizeTheNumberOfWorksheets = false;
    /// pdfToXlsOptions.InsertBlankColumnAtFirst = true;
    ///
    /// ResultContainer result = converter.Process(pdfToXlsOptions);
    /// // Записываем в консоль информацию об успешной конвертации
    /// if (result.ResultCode != ResultCode.Success)
    ///    {
    ///    Console.WriteLine(result.ResultCode);
    ///    }
    /// else
    ///    {
    ///    // Работа с результирующими файлами
    ///    }
    /// </code>
    /// </example>
    public sealed class XlsConverter : IPlugin, IDisposable
    {
        /// <summary>
        /// Converts a PDF to Excel
        /// </summary>
        /// <param name="options">Converter options. Expected type 'PdfToXlsOptions'.</param>
        /// <returns>Results of conversion</returns>
        public ResultContainer Process(IPluginOptions options)
        {
            // A null argument raises ArgumentException with "options" as both message and
            // parameter name; an argument of another options type raises
            // InvalidOperationException.
            if (options == null)
            {
                throw new ArgumentException(nameof(options), nameof(options));
            }

            PdfToXlsOptions processOptions = options as PdfToXlsOptions;
            if (processOptions != null)
            {
                return ProcessPdfToXls(processOptions);
            }

            throw new InvalidOperationException("Expected format - PdfToXlsOptions");
        }

        /// <summary>Releases all resources used by the specific <see cref="T:DraneZo.LowCode.XlsConverter"></see> class instance.</summary>
        public void Dispose()
        {
        }

        private ResultContainer ProcessPdfToXls(PdfToXlsOptions pdfToXlsOptions)
        {
            ResultContainer results = new ResultContainer();

            ExcelSaveOptions saveOptions = new ExcelSaveOptions
            {
                MinimizeTheNumberOfWorksheets = pdfToXlsOptions.MinimizeTheNumberOfWorksheets,
                InsertBlankColumnAtFirst = pdfToXlsOptions.InsertBlankColumnAtFirst
            };
            // The format is mapped by member name, so each PdfToXlsOptions.ExcelFormat name must
            // also exist in ExcelSaveOptions.ExcelFormat, or Enum.Parse throws ArgumentException.
            saveOptions.Format = (ExcelSaveOptions.ExcelFormat)Enum.Parse(typeof(ExcelSaveOptions.ExcelFormat), pdfToXlsOptions.Format.ToString());

            string extension = GetExtension(pdfToXlsOptions.Format);

            for (var i = 0; i < pdfToXlsOptions.Inputs.Count; i++)
            {
                if (pdfToXlsOptions.Outputs[i].DataType == DataType.File)
                {
                    var fds = (FileDataSource)pdfToXlsOptions.Outputs[i];
                    // The extension is compared with its dot and ignoring case. For example, with
                    // xlsx, "report" becomes "report.xlsx" and "report.XLSX" stays as it is.
                    if (!fds.Path.EndsWith("." + extension, StringComparison.OrdinalIgnoreCase))
                    {
                        var correctPath = fds.Path + "." + extension;
                        // The corrected path replaces the entry in the caller's Outputs list, so
                        // the save and the returned FileResult both use it, and the options object
                        // keeps the change after the call.
                        pdfToXlsOptions.Outputs[i] = new FileDataSource(correctPath);
                    }
                }
            }

            for (var i = 0; i < pdfToXlsOptions.Inputs.Count; i++)
            {
                IDataSource source = pdfToXlsOptions.Inputs[i];
                Document document = null;
                // Only file and stream inputs are opened; any other data type leaves document
                // null, so that input is skipped and no result is added for it.
                switch (source.DataType)
                {
                    case DataType.File:
                        document = new Document((source as FileDataSource).Path);
                        break;
                    case DataType.Stream:
                        document = new Document((source as StreamDataSource).Data);
                        break;
                }

                if (document != null)
                {
                    using (document)
                    {
                        document.PreprocessLicense(ProcessingFlags.XlsConverter);

                        var output = pdfToXlsOptions.OpenOutputStream(i);
                        // File output streams are closed when the block ends; for stream outputs
                        // the using gets null, so the stream stays open and is handed to the
                        // caller through the StreamResult.
                        using (pdfToXlsOptions.Outputs[i].DataType == DataType.Stream ? null : output)
                        {
                            document.Save(output, saveOptions);

                            IOperationResult operationResult = null;
                            // For an output type other than file or stream, operationResult stays
                            // null and that null is added to the results.
                            switch (pdfToXlsOptions.Outputs[i].DataType)
                            {
                                case DataType.File:
                                    operationResult = new FileResult(((FileDataSource)pdfToXlsOptions.Outputs[i]).Path);
                                    break;
                                case DataType.Stream:
                                    operationResult = new StreamResult(output);
                                    break;
                            }

                            results.ResultCollection.Add(operationResult);
                        }
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Gives the extension enforced on file outputs above; XMLSpreadSheet2003 maps to xml, and
        /// any format not listed falls back to xlsx.
        /// </summary>
        private string GetExtension(PdfToXlsOptions.ExcelFormat format)
        {
            switch (format)
            {
                case PdfToXlsOptions.ExcelFormat.XLSX:
                    return "xlsx";
                case PdfToXlsOptions.ExcelFormat.CSV:
                    return "csv";
                case PdfToXlsOptions.ExcelFormat.XLSM:
                    return "xlsm";
                case PdfToXlsOptions.ExcelFormat.XMLSpreadSheet2003:
                    return "xml";
                case PdfToXlsOptions.ExcelFormat.ODS:
                    return "ods";
                default:
                    return "xlsx";
            }
        }
    }
}
