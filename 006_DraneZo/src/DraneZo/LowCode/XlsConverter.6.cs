/*
 * Converts each PDF input to a spreadsheet using one ExcelSaveOptions built from the
 * PdfToXlsOptions. File outputs whose path lacks the extension for the chosen format have it
 * appended in the options. Each input is then loaded from its path or stream, exported to the
 * output at the same index, and recorded as a file or stream result. File outputs are closed after
 * export, while stream outputs stay open for the caller.
 */
using System;

namespace DraneZo.LowCode
{
    public sealed class XlsConverter : IPlugin, IDisposable
    {
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new ArgumentException("options is null.", nameof(options));
            }

            var pdfToXlsOptions = options as PdfToXlsOptions;

            if (pdfToXlsOptions != null)
                return ProcessDocument(pdfToXlsOptions);

            throw new InvalidOperationException("Options must be of PdfToXlsOptions type.");
        }

        public void Dispose()
        {
        }

        private ResultContainer ProcessDocument(PdfToXlsOptions options)
        {
            var resultContainer = new ResultContainer();

            var excelSaveOptions = new ExcelSaveOptions
            {
                MinimizeTheNumberOfWorksheets = options.MinimizeTheNumberOfWorksheets,
                InsertBlankColumnAtFirst = options.InsertBlankColumnAtFirst
            };
            // The format is mapped by enum member name. Every PdfToXlsOptions.ExcelFormat name
            // used must therefore also exist in ExcelSaveOptions.ExcelFormat, or Enum.Parse throws
            // an ArgumentException.
            excelSaveOptions.Format = (ExcelSaveOptions.ExcelFormat)Enum.Parse(typeof(ExcelSaveOptions.ExcelFormat), options.Format.ToString());

            var inputs = new System.IO.Stream[options.Inputs.Count];
            for (var i = 0; i < options.Inputs.Count; i++)
            {
                inputs[i] = options.OpenInputStream(i);
                if (options.Inputs[i].DataType == DataType.File)
                    inputs[i].Dispose();
            }

            var expectedExtension = GetExpectedExtension(options.Format);
            // The loop runs over the Inputs count and indexes Outputs with the same i, so each
            // input is paired with the output at its own index.
            for (var i = 0; i < options.Inputs.Count; i++)
            {
                if (options.Outputs[i].DataType == DataType.File)
                {
                    var ds = (FileDataSource)options.Outputs[i];
                    // The comparison ignores case, and the new path replaces the entry in the
                    // caller's options. Example: "report" with format XLSX becomes "report.xlsx".
                    if (!ds.Path.EndsWith("." + expectedExtension, StringComparison.OrdinalIgnoreCase))
                    {
                        var path = ds.Path + "." + expectedExtension;
                        options.Outputs[i] = new FileDataSource(path);
                    }
                }
            }

            for (var i = 0; i < options.Inputs.Count; i++)
            {
                var input = options.Inputs[i];
                Document doc = null;

                // Only file and stream inputs are loaded. Any other data type leaves doc null, and
                // that input is skipped with no result added.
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
                        doc.FixImages(DocumentOption.XlsConverter);

                        var outputStream = options.OpenOutputStream(i);
                        // A null resource in a using statement is allowed and disposes nothing.
                        // Stream outputs therefore stay open for the StreamResult, while file
                        // outputs are closed after export.
                        using (options.Outputs[i].DataType == DataType.Stream ? null : outputStream)
                        {
                            ExcelExporter.Export(doc, outputStream, excelSaveOptions);

                            IOperationResult result = null;
                            switch (options.Outputs[i].DataType)
                            {
                                case DataType.File:
                                    // Reads the path from Outputs after the extension step, so a
                                    // path such as "report" is reported as "report.xlsx".
                                    result = new FileResult(((FileDataSource)options.Outputs[i]).Path);
                                    break;
                                case DataType.Stream:
                                    result = new StreamResult(outputStream);
                                    break;
                            }

                            resultContainer.ResultCollection.Add(result);
                        }
                    }
                }
            }

            return resultContainer;
        }

        /// <summary>
        /// Maps the format to a lowercase extension without the dot. XMLSpreadSheet2003 gives
        /// "xls", and XLSX or any unlisted value gives "xlsx".
        /// </summary>
        private string GetExpectedExtension(PdfToXlsOptions.ExcelFormat format)
        {
            switch (format)
            {
                case PdfToXlsOptions.ExcelFormat.CSV:
                    return "csv";
                case PdfToXlsOptions.ExcelFormat.ODS:
                    return "ods";
                case PdfToXlsOptions.ExcelFormat.XLSM:
                    return "xlsm";
                case PdfToXlsOptions.ExcelFormat.XMLSpreadSheet2003:
                    return "xls";
                case PdfToXlsOptions.ExcelFormat.XLSX:
                default:
                    return "xlsx";
            }
        }
    }
}
