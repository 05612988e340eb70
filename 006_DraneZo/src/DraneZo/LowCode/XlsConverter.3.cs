/*
 * Converts each input PDF into a spreadsheet in the format chosen in PdfToXlsOptions and writes it
 * to the output at the same index. Process accepts only PdfToXlsOptions; ConvertToXlsInternal maps
 * those options onto ExcelSaveOptions, opens every input once, and appends the format extension to
 * file output paths that lack it. It then loads, converts and saves each document in turn. File
 * outputs are reported by path and closed, while stream outputs are reported as the stream itself
 * and left open.
 */
namespace DraneZo.LowCode
{
    using System;
    using System.IO;

    /// <summary>
    /// XlsConverter plugin.
    /// </summary>
    public sealed class XlsConverter : IPlugin
    {
        /// <inheritdoc />
        public ResultContainer Process(IPluginOptions options)
        {
            // Null yields ArgumentException rather than ArgumentNullException; a non-null object
            // of another options type yields InvalidOperationException.
            if (options == null)
            {
                throw new ArgumentException(ExceptionMessages.OptionMustBeProvided, nameof(options));
            }

            if (options is PdfToXlsOptions pdfToXlsOptions)
            {
                return this.ConvertToXlsInternal(pdfToXlsOptions);
            }
            else
            {
                throw new InvalidOperationException(ExceptionMessages.UnsupportedOptionMessage);
            }
        }

        /// <inheritdoc/>
        public void Dispose()
        {
        }

        private ResultContainer ConvertToXlsInternal(PdfToXlsOptions pdfToXlsOptions)
        {
            ResultContainer result = new ResultContainer();

            ExcelSaveOptions excelSaveOptions = new ExcelSaveOptions
            {
                MinimizeTheNumberOfWorksheets =
                        pdfToXlsOptions.MinimizeTheNumberOfWorksheets,
                InsertBlankColumnAtFirst = pdfToXlsOptions.InsertBlankColumnAtFirst,
            };

            // The format is mapped by member name: PdfToXlsOptions.ExcelFormat.CSV becomes
            // ExcelSaveOptions.ExcelFormat.CSV, and a name with no counterpart makes Enum.Parse
            // throw ArgumentException.
            excelSaveOptions.Format =
                (ExcelSaveOptions.ExcelFormat)Enum.Parse(typeof(ExcelSaveOptions.ExcelFormat), pdfToXlsOptions.Format.ToString());

            var streams = new Stream[pdfToXlsOptions.Inputs.Count];
            // Every input is opened once before any conversion starts; streams from file inputs
            // are disposed at once, while those from stream inputs are not disposed here.
            for (int i = 0; i < pdfToXlsOptions.Inputs.Count; i++)
            {
                streams[i] = pdfToXlsOptions.OpenInputStream(i);
                if (pdfToXlsOptions.Inputs[i].DataType == DataType.File)
                {
                    streams[i].Dispose();
                }
            }

            var formatExtension = this.GetFormatExtension(pdfToXlsOptions.Format);
            for (int i = 0; i < pdfToXlsOptions.Inputs.Count; i++)
            {
                // Only file outputs are renamed, and the new data source replaces the entry in the
                // options' own Outputs list, so the FileResult below reports the extended path.
                if (pdfToXlsOptions.Outputs[i].DataType == DataType.File)
                {
                    FileDataSource outputDataSource = (FileDataSource)pdfToXlsOptions.Outputs[i];
                    // The comparison ignores case and includes the dot. "out.pdf" becomes
                    // "out.pdf.xlsx", while "REPORT.XLSX" and "report.xlsx" stay as they are.
                    if (!outputDataSource.Path.EndsWith("." + formatExtension, StringComparison.OrdinalIgnoreCase))
                    {
                        var outPath = outputDataSource.Path + "." + formatExtension;
                        pdfToXlsOptions.Outputs[i] = new FileDataSource(outPath);
                    }
                }
            }

            for (int i = 0; i < pdfToXlsOptions.Inputs.Count; i++)
            {
                var inputDataSource = pdfToXlsOptions.Inputs[i];
                Document doc = null;
                // An input of any other data type leaves doc null and is skipped, so it gets no
                // result entry and the result list can be shorter than Inputs.
                switch (inputDataSource.DataType)
                {
                    case DataType.File:
                        doc = new Document(((FileDataSource)inputDataSource).Path);
                        break;

                    case DataType.Stream:
                        doc = new Document(((StreamDataSource)inputDataSource).Data);
                        break;
                }

                if (doc != null)
                {
                    using (doc)
                    {
                        doc.ConvertToPdf17IfRequired(ProcessingLevel.XlsConversion);

                        // The output is opened only after the document has loaded, so an input
                        // that fails to load leaves its output unopened.
                        var outputStream = pdfToXlsOptions.OpenOutputStream(i);
                        try
                        {
                            doc.Save(outputStream, excelSaveOptions);

                            IOperationResult res = null;

                            switch (pdfToXlsOptions.Outputs[i].DataType)
                            {
                                case DataType.File:
                                    res = new FileResult(((FileDataSource)pdfToXlsOptions.Outputs[i]).Path);
                                    break;

                                case DataType.Stream:
                                    res = new StreamResult(outputStream);
                                    break;
                            }

                            result.ResultCollection.Add(res);
                        }
                        finally
                        {
                            // Stream outputs stay open because the StreamResult returns that same
                            // stream; every other output is disposed, even if Save throws.
                            if (pdfToXlsOptions.Outputs[i].DataType != DataType.Stream)
                            {
                                outputStream?.Dispose();
                            }
                        }
                    }
                }
            }

            return result;
        }

        private string GetFormatExtension(PdfToXlsOptions.ExcelFormat excelFormat)
        {
            // Any format not listed here gets the xlsx extension.
            switch (excelFormat)
            {
                case PdfToXlsOptions.ExcelFormat.XMLSpreadSheet2003:
                    return "xml";
                case PdfToXlsOptions.ExcelFormat.CSV:
                    return "csv";
                case PdfToXlsOptions.ExcelFormat.XLSM:
                    return "xlsm";
                case PdfToXlsOptions.ExcelFormat.ODS:
                    return "ods";
                default:
                    return "xlsx";
            }
        }
    }
}
