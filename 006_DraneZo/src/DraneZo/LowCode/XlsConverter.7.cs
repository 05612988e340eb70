/*
 * Converts each input PDF into a spreadsheet through ExcelExporter and writes it to the output at
 * the same index. CreateXls copies the format options, opens every input once up front and adds
 * the matching extension to file output paths. It then loads each input as a Document, saves it
 * and records a file or stream result. Outputs are read by the same index as inputs, so each input
 * index needs an output entry.
 */
using System;
using DraneZo;
using DraneZo.LowCode;
using System.IO;


namespace DraneZo.LowCode
{
    public sealed class XlsConverter : IPlugin
    {
        public ResultContainer Process(IPluginOptions options)
        {
            
            if (options == null) throw new ArgumentException(Plugin.InvalidOperationExceptionText, nameof(options));
            switch (options)
            {
                case PdfToXlsOptions nativePdfToXlsOptions:
                    return CreateXls(nativePdfToXlsOptions);
                default:
                    throw new InvalidOperationException(ExceptionMessages.UnknownOptionType);
            }
        }

        public void Dispose()
        {
        }

        private ResultContainer CreateXls(PdfToXlsOptions options)
        {
            var resultContainer = new ResultContainer();
            // The format is mapped by enum member name, so each PdfToXlsOptions.ExcelFormat name
            // needs a member of the same name in ExcelSaveOptions.ExcelFormat, or Enum.Parse
            // throws.
            var excelSaveOptions = new ExcelSaveOptions
            {
                MinimizeTheNumberOfWorksheets = options.MinimizeTheNumberOfWorksheets,
                InsertBlankColumnAtFirst = options.InsertBlankColumnAtFirst,
                Format = ((ExcelSaveOptions.ExcelFormat)Enum.Parse(typeof(ExcelSaveOptions.ExcelFormat),
                    options.Format.ToString()))
            };

            Stream[] inputStreams = new Stream[options.Inputs.Count];
            // Every input is opened before any conversion, so an input that fails to open throws
            // before any output is written; file streams are closed at once, while stream inputs
            // are left as they are.
            for (int n = 0; n < options.Inputs.Count; n++)
            {
                inputStreams[n] = options.OpenInputStream(n);
                if (options.Inputs[n].DataType == DataType.File)
                    inputStreams[n].Dispose();
            }
            var newExtention = GetFileExtensionFromFormat(options.Format);
            for (int i = 0; i < options.Inputs.Count; i++)
            {
                if (options.Outputs[i].DataType == DataType.File)
                {
                    var currentFileDataSource = (FileDataSource)options.Outputs[i];
                    // The comparison ignores case and includes the dot, so a path ending in
                    // ".XLSX" keeps its name.
                    if (!currentFileDataSource.Path.EndsWith("." + newExtention, StringComparison.OrdinalIgnoreCase))
                    {
                        // The extension is appended rather than replaced, e.g. "data.xlsx" with
                        // CSV format becomes "data.xlsx" followed by PointSymbol and "csv".
                        var newPath = currentFileDataSource.Path + ExceptionMessages.PointSymbol + newExtention;
                        // This replaces the entry in the caller's options, so OpenOutputStream and
                        // the FileResult later use the changed path.
                        options.Outputs[i] = new FileDataSource(newPath);
                    }
                }
            }

            for (int i = 0; i < options.Inputs.Count; i++)
            {
                var inputSource = options.Inputs[i];

                Document? currentDoc = null;
                switch (inputSource.DataType)
                {
                    case DataType.File:
                        currentDoc = new Document(((FileDataSource)inputSource).Path);
                        break;
                    case DataType.Stream:
                        currentDoc = new Document(((StreamDataSource)inputSource).Data);
                        break;
                }

                // Inputs that are neither File nor Stream are skipped and add no result, so there
                // can be fewer results than inputs.
                if (currentDoc == null)
                    continue;

                using (currentDoc)
                {
                    currentDoc.AddLowCodeUsageInfo(CachedResource.XlsConverter);
                    // The output stream is disposed after saving, except for stream outputs
                    // that are handed back in a StreamResult.
                    Stream output = options.OpenOutputStream(i);
                    // A null resource in a using statement is allowed and disposes nothing, which
                    // is how stream outputs stay open after the export.
                    using (options.Outputs[i].DataType == DataType.Stream ? null : output)
                    {
                        ExcelExporter.Save(currentDoc, output, excelSaveOptions);


                        IOperationResult result = null!;
                        switch (options.Outputs[i].DataType)
                        {
                            case DataType.File:
                                result = new FileResult(((FileDataSource)options.Outputs[i]).Path);
                                break;
                            case DataType.Stream:
                                // The same stream just written to is handed back, still open.
                                result = new StreamResult(output);
                                break;
                        }

                        resultContainer.ResultCollection.Add(result);
                    }
                }
            }

            return resultContainer;
        }
        private string GetFileExtensionFromFormat(PdfToXlsOptions.ExcelFormat excelFormat)
        {
            switch (excelFormat)
            {
                case PdfToXlsOptions.ExcelFormat.XLSM:
                    return "xlsm";
                case PdfToXlsOptions.ExcelFormat.CSV:
                    return "csv";
                case PdfToXlsOptions.ExcelFormat.XMLSpreadSheet2003:
                    return "xml";
                case PdfToXlsOptions.ExcelFormat.ODS:
                    return "ods";
                default:
                    // XLSX and any format not listed above get the xlsx extension.
                    return "xlsx";
            }
        }

        
    }
}
