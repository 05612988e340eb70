/*
 * Converts each input PDF to a spreadsheet in the format set in the options and returns one result
 * per converted input. The public Process checks the options type and passes them to the private
 * Process. That method first builds shared save settings and makes sure each file output path ends
 * with the format's extension, using GetExcelExtension. It then loads input i, saves it to output
 * i, and records either a file result or a stream result.
 */
using System;
using System.IO;

namespace DraneZo.Plugins
{
    public sealed class XlsConverter : IPlugin, IDisposable
    {
        public ResultContainer Process(IPluginOptions options)
        {
            // A null argument is reported as ArgumentException with a message and a parameter
            // name.
            if (options == null)
                throw new ArgumentException(bfc.anux(515862918), bfc.anux(515626435));
            // Only PdfToXlsOptions are accepted; any other type gets InvalidOperationException.
            PdfToXlsOptions pdfToXlsOptions = options as PdfToXlsOptions;
            if (pdfToXlsOptions == null)
                throw new InvalidOperationException(bfc.anux(515626454));
            return this.Process(pdfToXlsOptions);
        }

        public void Dispose()
        {
        }

        private ResultContainer Process(PdfToXlsOptions xo)
        {
            var resultContainer = new ResultContainer();
            var excelSaveOptions = new ExcelSaveOptions();
            // These settings are built once and shared by every input's save.
            excelSaveOptions.MinimizeTheNumberOfWorksheets = xo.MinimizeTheNumberOfWorksheets;
            excelSaveOptions.InsertBlankColumnAtFirst = xo.InsertBlankColumnAtFirst;
            
            PdfToXlsOptions.ExcelFormat format = xo.Format;
            // Formats are mapped by enum member name. If a name has no match in
            // ExcelSaveOptions.ExcelFormat, Enum.Parse throws ArgumentException.
            excelSaveOptions.Format = (ExcelSaveOptions.ExcelFormat)Enum.Parse(typeof(ExcelSaveOptions.ExcelFormat), format.ToString());

            // Every input stream is opened up front, before any output path is changed or any
            // document is loaded; file streams are closed at once.
            Stream[] streamArray = new Stream[xo.Inputs.Count];
            for (int index = 0; index < xo.Inputs.Count; ++index)
            {
                streamArray[index] = xo.GetInputStream(index);
                if (xo.Inputs[index].DataType == DataType.File)
                    streamArray[index].Dispose();
            }
            string excelExtension = GetExcelExtension(xo.Format);

            for (int index = 0; index < xo.Inputs.Count; ++index)
            {
                // Outputs are indexed by input position, so output i pairs with input i. There
                // must be at least as many outputs as inputs.
                if (xo.Outputs[index].DataType == DataType.File)
                {
                    FileDataSource output = (FileDataSource)xo.Outputs[index];
                    // A file path lacking the format extension gets it appended, matched
                    // ignoring case; the new data source replaces the old one in place.
                    if (!output.Path.EndsWith("." + excelExtension, StringComparison.OrdinalIgnoreCase))
                    {
                        string path = output.Path + bfc.anux(515335741) + excelExtension;
                        xo.Outputs[index] = new FileDataSource(path);
                    }
                }
            }

            for (int index = 0; index < xo.Inputs.Count; ++index)
            {
                IDataSource input = xo.Inputs[index];
                Document document1 = null;
                // Only File and Stream inputs are loaded. Any other type leaves the document null,
                // so no result is added and the result list can be shorter than the input list.
                switch (input.DataType)
                {
                    case DataType.File:
                        document1 = new Document(((FileDataSource)input).Path);
                        break;
                    case DataType.Stream:
                        document1 = new Document(((StreamDataSource)input).Data);
                        break;
                }

                if (document1 != null)
                {
                    using (Document document2 = document1)
                    {
                        document1.SetPluginOperation(PluginOperation.XlsConverter);
                        // The output stream is opened only after the input document has loaded.
                        var outputStream = xo.GetOutputStream(index);
                        // A file output stream is disposed when the block ends; a stream output
                        // is left open for the stream result.
                        using (xo.Outputs[index].DataType == DataType.Stream ? null : outputStream)
                        {
                            document1.Save(outputStream, excelSaveOptions);
                            ResultContainer resultContainer1 = resultContainer;
                            IOperationResult operationResult = null;
                            switch (xo.Outputs[index].DataType)
                            {
                                case DataType.File:
                                    // The path reported here is the one that may have been
                                    // extended with the format's extension.
                                    operationResult = new FileResult(((FileDataSource)xo.Outputs[index]).Path);
                                    break;
                                case DataType.Stream:
                                    operationResult = new StreamResult(outputStream);
                                    break;
                            }

                            resultContainer1.ResultCollection.Add(operationResult);
                        }
                    }
                }
            }

            return resultContainer;
        }

        /// <summary>
        /// Gives the file extension for each named format. Any format not listed, including the
        /// default one, falls through to the default case.
        /// </summary>
        private string GetExcelExtension(PdfToXlsOptions.ExcelFormat f)
        {
            switch (f)
            {
                case PdfToXlsOptions.ExcelFormat.CSV:
                    return bfc.anux(515626403);
                case PdfToXlsOptions.ExcelFormat.ODS:
                    return bfc.anux(515626424);
                case PdfToXlsOptions.ExcelFormat.XLSM:
                    return bfc.anux(515626421);
                case PdfToXlsOptions.ExcelFormat.XMLSpreadSheet2003:
                    return bfc.anux(515626393);
                default:
                    return bfc.anux(515626306);
            }
        }
    }
}
