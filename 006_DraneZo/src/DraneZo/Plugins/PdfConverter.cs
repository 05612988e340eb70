/*
 * Runs one of several document conversions, picked by the runtime type of the options passed to
 * Process: PDF to Excel, PDF to HTML (file or stream output), HTML to PDF, or PDF to Doc. Each
 * path builds a Document from the options' data sources and sets the conversion load mode. It
 * saves to targets taken from SaveTargetsCollection and wraps each output path or stream in a
 * FileResult or StreamResult inside a ResultContainer. File outputs are disposed here, while
 * stream outputs are left open for the caller. The stream HTML path writes through a static stream
 * on PdfConverterToHtmlOptions, so it is serialized by a static lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DraneZo;
using DraneZo.Plugins;

namespace DraneZo.Plugins
{
    /// <summary>
    /// Class implements various converter's operations
    /// </summary>
    public class PdfConverter : IPlugin
    {
        /// <summary>
        /// Static, so calls on separate converter instances are serialized too; it guards both
        /// setting PdfConverterToHtmlOptions.resultStream and the save that writes into it.
        /// </summary>
        private static readonly object resultStreamLock = new object();

        #region IPlugin Members

        /// <summary>
        /// Implements interface method
        /// </summary>
        /// <param name="options">type Type</param>
        /// <returns></returns>
        public ResultContainer Process(IPluginOptions options)
        {
            // A null argument is reported as ArgumentException naming "options".
            if(options == null)
                throw new System.ArgumentException("Plugin options is null","options");

            if (options is PdfConverterToExcelOptions)
            {
                return ProcessToExcel((PdfConverterToExcelOptions)options);
            }

            // This test must come before the plain HTML test below, since both match
            // PdfConverterToHtmlOptions; only the StreamWithEmbeddedResources mode takes the
            // stream path, and any other HTML mode falls through to ProcessToHtml.
            if ((options is PdfConverterToHtmlOptions) && (((PdfConverterToHtmlOptions)options).OutputDataType == PdfConverterToHtmlOptions.SaveDataType.StreamWithEmbeddedResources))
            {
                return ProcessToHtmlWithStreamResult((PdfConverterToHtmlOptions)options);
            }
            else if (options is PdfConverterToHtmlOptions)
            {
                return ProcessToHtml((PdfConverterToHtmlOptions)options);
            }

            if (options is PdfConverterHtmlToPdfOptions)
                return ProcessToPdf((PdfConverterHtmlToPdfOptions)options);

            if (options is PdfConverterToDocOptions)
                return ProcessToDoc((PdfConverterToDocOptions)options);

            // Reached by any options type not matched above.
            throw new System.InvalidOperationException("Not supported options instance");
        }

        private ResultContainer ProcessToHtml(PdfConverterToHtmlOptions options)
        {
            ResultContainer resultContainer = new ResultContainer();
            // Open the source PDF document
            Stream sourcePdfStream = null;
            string resultPath = string.Empty;

            // Only the first data item is read; any further items in the collection are not
            // converted.
            sourcePdfStream = options.GetDataStream(0);

            Document document = GetDocument(sourcePdfStream);
            // Save the result HTML
            if (document != null)
            {
                // Only the first save target is consulted, and its path is taken only when that
                // target is a file.
                IDataSource saveTarget = options.SaveTargetsCollection[0];
                if (saveTarget.DataType == DataType.File)
                {
                    resultPath = ((FileDataSource)saveTarget).Path;
                }

                // The using block disposes the document as soon as the save returns.
                using (document)
                    document.Save(resultPath, options.GetHtmlSaveOptions());
                resultContainer.ResultCollection.Add(new FileResult(resultPath));
            }
            return resultContainer;
        }

        private ResultContainer ProcessToHtmlWithStreamResult(PdfConverterToHtmlOptions options)
        {
            ResultContainer resultContainer = new ResultContainer();
            Document document;
            // Open the source PDF document
            Stream sourcePdfStream = null;
            // As in ProcessToHtml, only data item 0 is opened.
            sourcePdfStream = options.GetDataStream(0);
            document = GetDocument(sourcePdfStream);
            if (document == null)
            {
                return resultContainer;
            }

            // Save the result HTML
            string resultPath = "resultOutput";
            // Only the first save target decides where the HTML markup goes.
            IDataSource saveTarget = options.SaveTargetsCollection[0];
            lock (resultStreamLock)
            {
                // Setting a static field means every instance shares this stream, so it is set on
                // every call and held under a lock until the save is done. Any other target gets
                // Stream.Null, so an earlier caller's stream is never written again.
                PdfConverterToHtmlOptions.resultStream = saveTarget.DataType == DataType.Stream ? ((StreamDataSource)saveTarget).Data : Stream.Null;

                // The save stays inside the lock because, in this mode, the options' markup
                // handler (CustomHTMLSavingStrategy) copies each page's content into the static
                // resultStream; releasing the lock earlier would let another call swap that stream
                // mid-save.
                using (document)
                    document.Save(resultPath, options.GetHtmlSaveOptions());
            }
            // The returned result wraps the options' own result stream for index 0, read after the
            // lock is released.
            resultContainer.ResultCollection.Add(new StreamResult(options.GetResultDataStream(0)));
            return resultContainer;
        }

        /// <summary>
        /// The caller owns the returned document and disposes it, which the converting methods do
        /// with using.
        /// </summary>
        private Document GetDocument(Stream sourcePdfStream)
        {
            Document document = new Document(sourcePdfStream);
            document.SetLoadMode(DocumentLoadMode.Conversion);
            return document;
        }

        private ResultContainer ProcessToPdf(PdfConverterHtmlToPdfOptions options)
        {
            // With no BasePath the default load options are used; otherwise the path is handed to
            // the HtmlLoadOptions constructor.
            HtmlLoadOptions loadOptions = options.BasePath != null ? new HtmlLoadOptions(options.BasePath) : new HtmlLoadOptions();
            loadOptions.IsRenderToSinglePage = options.IsRenderToSinglePage;
            loadOptions.HtmlMediaType = options.HtmlMediaType;
            loadOptions.PageLayoutOption = options.PageLayoutOption;
            loadOptions.PageInfo = options.PageInfo;

            // Declared outside the using block so a stream target can still be wrapped in a
            // StreamResult after the document is disposed.
            Stream resultStream = null;
            using (Document document = new Document(options.GetDataStream(0), loadOptions))
            {
                document.SetLoadMode(DocumentLoadMode.Conversion);
                resultStream = options.GetResultDataStream(0);
                document.Save(resultStream);
                // The result stream is disposed right after saving, except for a stream target,
                // which the StreamResult built from it later hands back.
                if (options.SaveTargetsCollection[0].DataType != DataType.Stream)
                    DisposeStream(resultStream);
            }

            IOperationResult? result = null;
            IDataSource targetPdfDataSource = options.SaveTargetsCollection[0];
            // The result kind follows the first target's DataType: a file gives its path, a stream
            // gives the stream the document was saved into.
            switch (targetPdfDataSource.DataType)
            {
                case DataType.File:
                    result = new FileResult(((FileDataSource)targetPdfDataSource).Path);
                    break;

                case DataType.Stream:
                    result = new StreamResult(resultStream);
                    break;
            }
            ResultContainer resultContainer = new ResultContainer();
            resultContainer.ResultCollection.Add(result);
            return resultContainer;
        }

        /// <summary>
        /// Returns the extension with its leading dot; XLSX and any value not listed fall to the
        /// default, so ExcelFormat.XLSX gives ".xlsx" and ExcelFormat.CSV gives ".csv".
        /// </summary>
        private string GetTargetFileExtension(PdfConverterToExcelOptions.ExcelFormat format)
        {
             switch (format)
             {
                 case PdfConverterToExcelOptions.ExcelFormat.XMLSpreadSheet2003:
                     return ".xml";

                 case PdfConverterToExcelOptions.ExcelFormat.CSV:
                     return ".csv";

                 case PdfConverterToExcelOptions.ExcelFormat.XLSM:
                     return ".xlsm";
                 case PdfConverterToExcelOptions.ExcelFormat.ODS:
                     return ".ods";

                 default:
                     return ".xlsx";
             }
        }

        private ResultContainer ProcessToExcel(PdfConverterToExcelOptions options)
        {
            ResultContainer resultContainer = new ResultContainer();

            //Create ExcelSaveOptions and setup its properties
            ExcelSaveOptions excelSaveOptions = new ExcelSaveOptions();
            excelSaveOptions.MinimizeTheNumberOfWorksheets = options.MinimizeTheNumberOfWorksheets;
            excelSaveOptions.InsertBlankColumnAtFirst = options.InsertBlankColumnAtFirst;
            // Converts by member name, so each plugin format name must also exist in
            // ExcelSaveOptions.ExcelFormat (CSV maps to "CSV"); Enum.Parse throws
            // ArgumentException for a name it cannot find.
            excelSaveOptions.Format = (ExcelSaveOptions.ExcelFormat)Enum.Parse(typeof(ExcelSaveOptions.ExcelFormat), options.Format.ToString());

            //Store the streams to collection and their indexes.
            Dictionary<int, Stream?> originalStreamsCollection = new Dictionary<int, Stream?>();
            // Each input's stream is stored under its index; stream inputs stay open because the
            // conversion loop below reads their Data directly.
            for (int i = 0; i < options.DataCollection.Count; i++)
            {
                originalStreamsCollection.Add(i, options.GetDataStream(i));
                // Files are opened again by path below, so their streams are closed at once.
                if (options.DataCollection[i].DataType == DataType.File)
                    DisposeStream(originalStreamsCollection[i]);
            }

            //Rename Paths - Add correct extension if needed
            //Get extension
            string extension = GetTargetFileExtension(options.Format);

            // Save targets are indexed by input position, so the collection needs at least as many
            // targets as there are data items.
            for (int i = 0; i < options.DataCollection.Count; i++)
            {
                if (options.SaveTargetsCollection[i].DataType == DataType.File)
                {
                    FileDataSource fileDataSource = (FileDataSource)options.SaveTargetsCollection[i];
                    // The extension already includes its dot, so a path such as "out" becomes
                    // "out.xlsx".
                    if (!fileDataSource.Path.EndsWith(extension, StringComparison.Ordinal))
                    {
                        string newTargetPath = fileDataSource.Path + extension;
                        // The options object passed in is changed in place, so the caller sees the
                        // extended path afterwards.
                        options.SaveTargetsCollection[i] = new FileDataSource(newTargetPath);
                    }
                }
            }

            //Perform convertional operations for each data file.
            for (int i = 0; i < options.DataCollection.Count; i++)
            {
                //Create document
                IDataSource dataSource = options.DataCollection[i];
                // A data source that is neither a file nor a stream leaves this null, so that
                // input is skipped and adds no result.
                Document? document = null;

                switch (dataSource.DataType)
                {
                    case DataType.File:
                        document = new Document(((FileDataSource)dataSource).Path);
                        break;
                    case DataType.Stream:
                        document = new Document(((StreamDataSource)dataSource).Data);
                        break;
                }

                //Save document
                if (document != null)
                {
                    using (document)
                    {
                        document.SetLoadMode(DocumentLoadMode.Conversion);

                        // A file output stream is disposed at the end of this block; a stream
                        // output is left open for the StreamResult.
                        Stream? originalStream = options.GetResultDataStream(i);
                        // A using over null is legal in C# and disposes nothing, so a stream
                        // target stays open while a file target's stream is closed after the
                        // write.
                        using (options.SaveTargetsCollection[i].DataType == DataType.Stream ? null : originalStream)
                        {
                            // All inputs share one excelSaveOptions instance built from the
                            // options above.
                            ExcelWriter.Save(document, originalStream, excelSaveOptions);

                            IOperationResult result = null;
                            switch (options.SaveTargetsCollection[i].DataType)
                            {
                                case DataType.File:
                                    result = new FileResult(((FileDataSource)options.SaveTargetsCollection[i]).Path);
                                    break;
                                case DataType.Stream:
                                    result = new StreamResult(originalStream);
                                    break;
                            }

                            // Results are added in input order, one for each input that was
                            // converted.
                            resultContainer.ResultCollection.Add(result);
                        }
                    }
                }
            }
            return resultContainer;
        }

        private ResultContainer ProcessToDoc(PdfConverterToDocOptions options)
        {

            ResultContainer resultContainer = new ResultContainer();
            Stream? doc = null;
            Stream sourcePdfStream = null;
            doc = null;
            string resultPath = string.Empty;

            // Only data item 0 is converted, but it is saved once to every save target.
            sourcePdfStream = options.GetDataStream(0);


            Document document = GetDocument(sourcePdfStream);
            if (document == null)
            {
                return resultContainer;
            }

            IOperationResult result = null;
            // The single document is kept open across the loop and disposed only after the last
            // target is written.
            using (document)
            foreach (IDataSource saveTarget in options.SaveTargetsCollection)
            {
                switch (saveTarget.DataType)
                {
                    case DataType.File:

                        if (saveTarget is FileDataSource fileSource)
                        {
                            resultPath = fileSource.Path;
                        }

                        // File targets are saved by path with the options' DocSaveOptions, whose
                        // format and recognition mode are set by the options type.
                        document.Save(resultPath, options.GetDocSaveOptions());
                        result = new FileResult(((FileDataSource)saveTarget).Path);
                        resultContainer.ResultCollection.Add(result);
                        break;

                    case DataType.Stream:
                        if (saveTarget is StreamDataSource data)
                        {
                            doc = data.Data;
                        }
                        // Stream targets receive the output in the caller's stream, which stays
                        // open and is returned in the StreamResult.
                        document.Save(doc, options.GetDocSaveOptions());
                        result = new StreamResult(doc);
                        resultContainer.ResultCollection.Add(result);
                        break;
                }
            }

            return resultContainer;
        }

        /// <summary>
        /// Accepts null so callers can pass a stream that may not have been opened.
        /// </summary>
        private void DisposeStream(Stream? tmpStreamToRemove)
        {
            if (tmpStreamToRemove != null)
            {
                tmpStreamToRemove.Dispose();
            }
        }
        #endregion

        #region IDisposable Member

        /// <summary>
        /// IDisposable interface implementation, currently does nothing
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
