/*
 * Converts each input PDF into a spreadsheet format chosen by PdfToXlsOptions.Format and writes it
 * to the output with the same index. One ExcelSaveOptions, built from the options, serves all
 * inputs. File outputs first get the format's extension appended when it is missing. Then each
 * input is loaded from a path or from stream data, saved through EnhancedFlowSaver, and recorded
 * as a FileResult or StreamResult.
 */
using DraneZo.Text;
using System;

using System.IO;

namespace DraneZo.LowCode
{
    public sealed class XlsConverter : IPlugin
    {
        #region Implement IPlugin

        /// <summary>
        /// Processes the specified options.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentException">Arguments are null</exception>
        /// <exception cref="System.InvalidOperationException">Only a xls converter is supported</exception>
        public ResultContainer Process(IPluginOptions options)
        {
            // A null argument raises ArgumentException naming "options", not
            // ArgumentNullException.
            if (options == null)
            {
                throw new ArgumentException(null, "options");
            }
            PdfToXlsOptions xlsOption;
            if ((xlsOption = options as PdfToXlsOptions) == null)
                throw new InvalidOperationException("Only a xls converter is supported");
            return POCProcess(xlsOption);
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {

        }
        #endregion

        private ResultContainer POCProcess(PdfToXlsOptions xlsOption)
        {
            // Format is mapped by member name: the name of the PdfToXlsOptions.ExcelFormat value
            // must also exist in ExcelSaveOptions.ExcelFormat, or Enum.Parse throws.
            ResultContainer container = new ResultContainer();
            //Excel save format
            ExcelSaveOptions savOpt = new ExcelSaveOptions()
            {
                MinimizeTheNumberOfWorksheets = xlsOption.MinimizeTheNumberOfWorksheets,
                InsertBlankColumnAtFirst = xlsOption.InsertBlankColumnAtFirst,
                Format = (ExcelSaveOptions.ExcelFormat)Enum.Parse(typeof(ExcelSaveOptions.ExcelFormat), xlsOption.Format.ToString()) //A Little confusing name, but extension is enum name
            };
            //For flip bookafter parse options
            System.IO.Stream[] streamArray = new System.IO.Stream[xlsOption.Inputs.Count];
            for (int count = 0; count < xlsOption.Inputs.Count; count++)
            {
                // These streams are opened but never read in this method; file streams are closed at once.
                streamArray[count] = xlsOption.OpenInputStream(count);
                if (xlsOption.Inputs[count].DataType == DataType.File)
                    streamArray[count].Dispose();
            }
            //Get extensions
            string extension = GetExtensioFromEnum(xlsOption.Format);
            // Example: "report" with XLSX becomes "report.xlsx", "report.csv" with CSV is kept,
            // and "report.csv" with XLSX becomes "report.csv.xlsx". Replacing Outputs[i] means the
            // later OpenOutputStream(i) and FileResult both use the new path.
            for (int i = 0; i < xlsOption.Inputs.Count; i++)
            {
                if (xlsOption.Outputs[i].DataType == DataType.File)
                {
                    FileDataSource fileDataSource = (FileDataSource)xlsOption.Outputs[i];
                    // The extension check ignores case, so "out.XLSX" keeps its name.
                    if (!fileDataSource.Path.EndsWith("." + extension, StringComparison.OrdinalIgnoreCase))
                    {
                        string path = fileDataSource.Path + "." + extension;
                        xlsOption.Outputs[i] = new FileDataSource(path);
                    }
                }

            }
            for (int i = 0; i < xlsOption.Inputs.Count; i++)
            {
                Document doc = null;
                var inputDataSource = xlsOption.Inputs[i];
                // An input of any other DataType leaves doc null, so it is skipped without opening
                // its output or adding a result.
                switch (inputDataSource.DataType)
                {
                    case DataType.File:
                        doc = new Document((inputDataSource as FileDataSource).Path);
                        break;
                    case DataType.Stream:
                        doc = new Document((inputDataSource as StreamDataSource).Data);
                        break;
                }
                if (doc != null)
                {
                    using (doc) {
                        doc.RemoveIncremental(ProcessingFlags.UnusedObjects);
                        // The output stream is disposed at the end of this block, unless it is
                        // returned inside a StreamResult.
                        var outputStream = xlsOption.OpenOutputStream(i);
                        // A using on null is allowed and disposes nothing, which keeps a stream
                        // output open for the caller.
                        using (xlsOption.Outputs[i].DataType == DataType.Stream ? null : outputStream)
                        {
                            // The save finishes before any result is built, so a failure adds no
                            // entry and stops the remaining inputs.
                            EnhancedFlowSaver.Save(doc, outputStream, savOpt);
                            IOperationResult result = null;
                            switch (xlsOption.Outputs[i].DataType)
                            {
                                case DataType.File:
                                    result = new FileResult((xlsOption.Outputs[i] as FileDataSource).Path);
                                    break;
                                case DataType.Stream:
                                    result = new StreamResult(outputStream);
                                    break;
                            }
                            container.ResultCollection.Add(result);
                        }
                    }
                }
            }
            return container;
        }

        //Get extension
        private string GetExtensioFromEnum(PdfToXlsOptions.ExcelFormat excel)
        {
            // XMLSpreadSheet2003 maps to "xml", and any member not listed falls back to "xlsx".
            switch (excel)
            {
                case PdfToXlsOptions.ExcelFormat.CSV:
                    return "csv";
                case PdfToXlsOptions.ExcelFormat.XLSM:
                    return "xlsm";
                case PdfToXlsOptions.ExcelFormat.ODS:
                    return "ods";
                case PdfToXlsOptions.ExcelFormat.XLSX:
                    return "xlsx";
                case PdfToXlsOptions.ExcelFormat.XMLSpreadSheet2003:
                    return "xml";
                default:
                    return "xlsx";
            }
        }

    }
}
