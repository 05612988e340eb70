/*
 * Converts PDF inputs to spreadsheet files or streams, one output per input index. Convert maps
 * the options to Excel save settings, opens every input once, and rewrites file output paths that
 * lack the extension of the chosen format. It then loads each input as a document and exports it.
 * Each converted input adds one result, which names the file path or holds the written stream.
 */
using System;
using System.IO;
using DraneZo;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Converts PDF document to XLS
    /// </summary>
    public sealed class XlsConverter : IPlugin
    {
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
                throw new ArgumentException(Template.PluginOptionCantBeNull, "options");
            var pdfToExcelOptions = options as PdfToXlsOptions;
            PdfToXlsOptions xlsOptions;
            if (pdfToExcelOptions != null)
                xlsOptions = pdfToExcelOptions;
            else
                throw new InvalidOperationException(Template.PluginSetWrongOption);

            return Convert(xlsOptions);
        }

        public void Dispose()
        {

        }

        private ResultContainer Convert(PdfToXlsOptions xlsOptions)
        {
            ResultContainer container = new ResultContainer();
            // The format is converted by member name, so each name in PdfToXlsOptions.ExcelFormat
            // must also exist in ExcelSaveOptions.ExcelFormat, or Enum.Parse throws.
            ExcelSaveOptions saveOptions = new ExcelSaveOptions
            {
                MinimizeTheNumberOfWorksheets = xlsOptions.MinimizeTheNumberOfWorksheets,
                InsertBlankColumnAtFirst = xlsOptions.InsertBlankColumnAtFirst,
                Format = (ExcelSaveOptions.ExcelFormat)
                               Enum.Parse(typeof(ExcelSaveOptions.ExcelFormat), xlsOptions.Format.ToString())
            };

            // open all streams
            System.IO.Stream[] streams = new System.IO.Stream[xlsOptions.Inputs.Count]; 
            // Each input is opened once before conversion. Streams opened for file inputs are
            // closed at once, while stream inputs are left open.
            for (int i = 0; i < xlsOptions.Inputs.Count; i++)
            {
                streams[i] = xlsOptions.OpenInputStream(i);
                if (xlsOptions.Inputs[i].DataType == DataType.File)
                    streams[i].Dispose();
            }

            string ext = GetOutExtension(xlsOptions.Format);
            // make all output files with proper extensions
            for (int i = 0; i < xlsOptions.Inputs.Count; i++)
            {
                // Outputs are indexed by input position, so there must be at least as many outputs
                // as inputs. A path without the matching extension, compared ignoring case, gets
                // one appended: "out.dat" with XLSX becomes "out.dat.temp.xlsx", while
                // "Report.XLSX" is kept.
                if (xlsOptions.Outputs[i].DataType == DataType.File)
                {
                    FileDataSource fds = (FileDataSource)xlsOptions.Outputs[i];
                    if (!fds.Path.EndsWith("." + ext, StringComparison.OrdinalIgnoreCase))
                    {
                        string nameWithExt = fds.Path +".temp."+ ext;
                        xlsOptions.Outputs[i] = new FileDataSource(nameWithExt);
                    }
                }
            }
            // now do conversion
            for (int i = 0; i < xlsOptions.Inputs.Count; i++)
            {
                IDataSource input = xlsOptions.Inputs[i];
                Document doc = null;
                // An input of any other data type leaves doc null and is skipped without a result.
                switch (input.DataType)
                {
                    case DataType.File:
                        doc = new Document((input as FileDataSource).Path);
                        break;

                    case DataType.Stream:
                        doc = new Document((input as StreamDataSource).Data);
                        break;
                }
                if (doc != null)
                {
                    using (doc)
                    {
                        doc.LicenseCheck(DocumentFlags.Krypton);
                        Stream outputStream = xlsOptions.OpenOutputStream(i);
                        // A file output stream is disposed after export. For a stream output, null
                        // is passed to using, which C# allows, so the stream stays open for the
                        // returned StreamResult.
                        using (xlsOptions.Outputs[i].DataType == DataType.Stream ? null : outputStream)
                        {
                            ExcelExporter.Export(doc, outputStream, saveOptions);
                            IOperationResult t = null;
                            switch (xlsOptions.Outputs[i].DataType)
                            {
                                case DataType.File:
                                    t = new FileResult(((FileDataSource)xlsOptions.Outputs[i]).Path);
                                    break;
                                case DataType.Stream:
                                    t = new StreamResult(outputStream);
                                    break;
                            }
                            container.ResultCollection.Add(t);
                        }
                    }
                }
            }

            return container;
        }

        /// <summary>
        /// XMLSpreadSheet2003 maps to "xls"; XLSX and any other value fall back to "xlsx".
        /// </summary>
        private string GetOutExtension(PdfToXlsOptions.ExcelFormat format)
        {
            switch(format)
            {
                case PdfToXlsOptions.ExcelFormat.ODS:
                    return "ods";
                case PdfToXlsOptions.ExcelFormat.XLSM:
                    return "xlsm";
                case PdfToXlsOptions.ExcelFormat.CSV:
                    return "csv";
                case PdfToXlsOptions.ExcelFormat.XMLSpreadSheet2003:
                    return "xls";
                case PdfToXlsOptions.ExcelFormat.XLSX:
                default:
                    return "xlsx";
            }
        }
    }
}
