/*
 * Converts between PDF and HTML. Process sends PdfToHtmlOptions to one of two PDF-to-HTML paths,
 * chosen by OutputDataType, and sends HtmlToPdfOptions to Html2Pdf; any other option type raises
 * InvalidOperationException. Each path reads the first input stream, builds a Document optimized
 * for HTML, saves it, and reports the first output as a FileResult or StreamResult. The
 * embedded-resources path writes to the static PdfToHtmlOptions.PageOutputStream, which is shared
 * by all instances.
 */
using System;
using System.IO;

namespace DraneZo.LowCode
{
    ///<inheritdoc/>
    public sealed class Html : IPlugin, IDisposable
    {
        /// <summary>
        /// Static, so every Html instance locks on the same object, matching the static
        /// PageOutputStream it guards.
        /// </summary>
        private static readonly object PageOutputStreamLock = new object();

        /// <inheritdoc />
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
                throw new ArgumentException(nameof(options), nameof(options));

            var exportOptions = options as PdfToHtmlOptions;
            if (exportOptions != null)
            {
                // StreamWithEmbeddedResources takes the stream path, and every other save type
                // goes through Pdf2Html.
                if (exportOptions.OutputDataType == PdfToHtmlOptions.SaveDataType.StreamWithEmbeddedResources)
                    return Pdf2HtmlStream(exportOptions);
                return Pdf2Html(exportOptions);
            }

            var htmlToPdfOptions = options as HtmlToPdfOptions;
            if (htmlToPdfOptions != null)
                return Html2Pdf(htmlToPdfOptions);

            throw new InvalidOperationException("Selected options are not supported.");
        }

        private ResultContainer Pdf2Html(PdfToHtmlOptions exportOptions)
        {
            var result = new ResultContainer();
            var resultFile = string.Empty;

            var resultDoc = LoadDocument(exportOptions.OpenInputStream(0));
            if (resultDoc == null)
                return result;

            var dataSource = exportOptions.Outputs[0];

            // Only the first output is read, and its path is used only when it is a file data
            // source.
            if (dataSource.DataType == DataType.File)
                resultFile = ((FileDataSource)dataSource).Path;

            using (resultDoc)
                resultDoc.Save(resultFile, exportOptions.GetHtmlSaveOptions());


            result.ResultCollection.Add(new FileResult(resultFile));

            return result;
        }

        private ResultContainer Pdf2HtmlStream(PdfToHtmlOptions exportOptions)
        {
            var result = new ResultContainer();
            var resultDoc = LoadDocument(exportOptions.OpenInputStream(0));
            if (resultDoc == null)
                return result;

            var resultFileName = "document.html";

            var loadedResultDataSource = exportOptions.Outputs[0];
            // PageOutputStream is set on every call and held under a lock until the save is done.
            // Any other output gets Stream.Null, so an earlier caller's stream is never written again.
            lock (PageOutputStreamLock)
            {
                PdfToHtmlOptions.PageOutputStream = loadedResultDataSource.DataType == DataType.Stream ? ((StreamDataSource)loadedResultDataSource).Data : Stream.Null;

                using (resultDoc)
                    resultDoc.Save(resultFileName, exportOptions.GetHtmlSaveOptions());
            }

            // The result wraps the stream returned by OpenOutputStream(0) after the save, not the
            // PageOutputStream value set above.
            result.ResultCollection.Add(new StreamResult(exportOptions.OpenOutputStream(0)));

            return result;
        }

        private Document? LoadDocument(Stream stream)
        {
            var document = new Document(stream);
            document.SetOptimizeResources(DocumentFlags.Html);
            return document;
        }


        private ResultContainer Html2Pdf(HtmlToPdfOptions converterOptions)
        {
            var result = new ResultContainer();
            // A null BasePath uses the parameterless HtmlLoadOptions; otherwise the base path goes
            // to the constructor.
            HtmlLoadOptions? loadOptions = converterOptions.BasePath is null
                                               ? new HtmlLoadOptions()
                                               : new HtmlLoadOptions(converterOptions.BasePath);

            // These settings are copied before the Document is built, because the load options are
            // passed to its constructor.
            loadOptions.IsRenderToSinglePage = converterOptions.IsRenderToSinglePage;
            loadOptions.HtmlMediaType = converterOptions.HtmlMediaType;
            loadOptions.PageLayoutOption = converterOptions.PageLayoutOption;
            loadOptions.PageInfo = converterOptions.PageInfo;

            Stream? outputStream = null;
            using (var resultDoc = new Document(converterOptions.OpenInputStream(0), loadOptions))
            {
                resultDoc.SetOptimizeResources(DocumentFlags.Html);
                // The output is opened inside the using block, so the source Document is still
                // alive while Save writes to it.
                outputStream = converterOptions.OpenOutputStream(0);
                try
                {
                    resultDoc.Save(outputStream);
                }
                finally
                {
                    // Streams for non-Stream outputs are disposed here whether or not Save
                    // succeeds. A caller's stream stays open so the StreamResult below can return
                    // it.
                    if (converterOptions.Outputs[0].DataType != DataType.Stream)
                        Clear(outputStream);
                }
            }

            IOperationResult operationResult = null;

            var dataSource = converterOptions.Outputs[0];
            switch (dataSource.DataType)
            {
                case DataType.File:
                    operationResult = new FileResult(((FileDataSource)dataSource).Path);
                    break;
                case DataType.Stream:
                    operationResult = new StreamResult(outputStream);
                    break;
            }

            result.ResultCollection.Add(operationResult);

            return result;
        }

        /// <summary>
        /// Dispose helper that tolerates null.
        /// </summary>
        private void Clear(Stream? s)
        {
            if (s != null)
                s.Dispose();
        }

        /// <summary>
        /// The class holds no instance resources, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
