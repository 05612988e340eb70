/*
 * Converts each input PDF to a spreadsheet, written to a file or stream, in the format chosen by
 * the options. Process checks the options type and passes them to Convert. Convert builds one set
 * of Excel save options shared by all inputs and fixes the extension of file outputs. It then
 * loads, saves and reports each input in order. Outputs are matched to inputs by index, and the
 * options' Outputs list is changed in place when an extension is added.
 */
using System;

namespace DraneZo.LowCode
{
    public sealed class XlsConverter : IPlugin
    {
        public ResultContainer Process(IPluginOptions options)
        {
            PdfToXlsOptions xlsOptions;

            if (options == null)
            {
                throw new ArgumentException(PluginResources.OptionsNull, nameof(options));
            }
            if (options is PdfToXlsOptions)
            {
                xlsOptions = (PdfToXlsOptions) options;
            }
            else
            {
                throw new InvalidOperationException(PluginResources.WrongOptionsType);
            }

            return Convert(xlsOptions);
        }
        
        public void Dispose()
        {
        }

        private ResultContainer Convert(PdfToXlsOptions options)
        {
            var resultCollection = new ResultContainer();
            ExcelSaveOptions saveOptions = new ExcelSaveOptions { MinimizeTheNumberOfWorksheets = options.MinimizeTheNumberOfWorksheets, InsertBlankColumnAtFirst = options.InsertBlankColumnAtFirst };
            // The format is mapped by enum member name, so each PdfToXlsOptions.ExcelFormat name
            // must also exist in ExcelSaveOptions.ExcelFormat. Otherwise Enum.Parse throws before
            // any document is loaded.
            saveOptions.Format = (ExcelSaveOptions.ExcelFormat)Enum.Parse(typeof(ExcelSaveOptions.ExcelFormat), options.Format.ToString());

            var srcStream = new System.IO.Stream[options.Inputs.Count];
            for (int i = 0; i < options.Inputs.Count; i++)
            {
                srcStream[i] = options.OpenInputStream(i);
                if (options.Inputs[i].DataType == DataType.File)
                {
                    srcStream[i].Dispose();
                }
            }
            string ext = GetExtension(options.Format);
            // Outputs are indexed by input position, so Outputs needs at least as many entries as
            // Inputs or the indexing throws.
            for (int iterator = 0; iterator < options.Inputs.Count; iterator++)
            {
                if (options.Outputs[iterator].DataType == DataType.File)
                {
                    var destFds = (FileDataSource)options.Outputs[iterator];
                    // The comparison ignores case. With xlsx, "report" becomes "report.xlsx"
                    // and "a.pdf" becomes "a.pdf.xlsx", while "b.XLSX" is left as it is.
                    if (!destFds.Path.EndsWith("." + ext, StringComparison.OrdinalIgnoreCase))
                    {
                        var newPath = destFds.Path + '.' + ext;
                        // Replacing the entry means that both CreateOutputStream and the reported
                        // FileResult use the path with the extension added.
                        options.Outputs[iterator] = new FileDataSource(newPath);
                    }
                }
            }

            for (int iterator = 0; iterator < options.Inputs.Count; iterator++)
            {
                Document document = null;
                var srcDataSource = options.Inputs[iterator];
                switch (srcDataSource.DataType)
                {
                    case DataType.File:
                        document = new Document(((FileDataSource)srcDataSource).Path);
                        break;
                    case DataType.Stream:
                        document = new Document(((StreamDataSource)srcDataSource).Data);
                        break;
                }

                // An input that is neither a file nor a stream yields no document and is skipped
                // without adding a result, so the result collection can be shorter than Inputs.
                if (document == null)
                {
                    continue;
                }

                // The document is disposed after each item, even when saving or creating the
                // output stream throws.
                using (document)
                {
                    document.BindLicense(ConversionMode2.Xls);
                    
                    // This is called after the extension fix, so a file output is created at the
                    // adjusted path.
                    var destStream = options.CreateOutputStream(iterator);
                    try
                    {
                        document.Save(destStream, saveOptions);

                        IOperationResult operationResult = null;
                        switch (options.Outputs[iterator].DataType)
                        {
                            case DataType.File:
                                operationResult = new FileResult(((FileDataSource)options.Outputs[iterator]).Path);
                                break;
                            case DataType.Stream:
                                operationResult = new StreamResult(destStream);
                                break;
                        }
                        resultCollection.ResultCollection.Add(operationResult);
                    }
                    finally
                    {
                        // Stream outputs stay open so the caller can read the StreamResult. File
                        // outputs are closed once saving ends, whether it succeeded or threw.
                        if (options.Outputs[iterator].DataType != DataType.Stream)
                        {
                            destStream.Dispose();
                        }
                    }
                }
            }
            return resultCollection;
        }

        private string GetExtension(PdfToXlsOptions.ExcelFormat format)
        {
            // For example, CSV gives "csv" and XMLSpreadSheet2003 gives "xml". Any format not
            // listed here falls back to "xlsx", which is also the extension the fix-up loop
            // compares against.
            switch (format)
            {
                case PdfToXlsOptions.ExcelFormat.CSV:
                    return "csv";
                case PdfToXlsOptions.ExcelFormat.ODS:
                    return "ods";
                case PdfToXlsOptions.ExcelFormat.XLSM:
                    return "xlsm";
                case PdfToXlsOptions.ExcelFormat.XMLSpreadSheet2003:
                    return "xml";
                default:
                    return "xlsx";
            }
            
        }
    }
}
