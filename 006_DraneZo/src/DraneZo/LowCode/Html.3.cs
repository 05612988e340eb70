/*
 * Converts between PDF and HTML, choosing the direction from the runtime type of the options
 * passed to Process. PDF to HTML either saves to a file path or, for the
 * StreamWithEmbeddedResources output type, saves through a static output stream on
 * PdfToHtmlOptions guarded by a shared lock. HTML to PDF loads the first input stream with
 * HtmlLoadOptions built from the options, writes the PDF to the first output, and returns a file
 * or stream result. Dispose does nothing, so an instance holds no resources between calls.
 */
using System;
using System.IO;



namespace DraneZo.LowCode
{
    /// <summary>
    /// Converts PDF to and from HTML.
    /// </summary>
    public sealed class Html : IPlugin, IDisposable
    {
        private static readonly object OutputStreamLock = new object();

        #region Plugin

        /// <inheritdoc />
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new System.ArgumentException(StringDecryptor.GetString(-1480430675),
                    StringDecryptor.GetString(-1480143204));
            }

            PdfToHtmlOptions pdfToHtmlOptions = options as PdfToHtmlOptions;
            if (pdfToHtmlOptions != null)
            {
                // Every PDF to HTML output type except StreamWithEmbeddedResources goes through
                // the path-based save.
                if (pdfToHtmlOptions.OutputDataType != PdfToHtmlOptions.SaveDataType.StreamWithEmbeddedResources)
                {
                    return Process(pdfToHtmlOptions);
                }
                return ProcessToStreamWithEmbeddedResources(pdfToHtmlOptions);
            }

            HtmlToPdfOptions htmlToPdfOptions = options as HtmlToPdfOptions;
            if (htmlToPdfOptions != null)
            {
                return Process(htmlToPdfOptions);
            }
            throw new InvalidOperationException(StringDecryptor.GetString(-1480143223));
        }

        private ResultContainer Process(PdfToHtmlOptions options)
        {
            var resultContainer = new ResultContainer();
            var outputFilePath = string.Empty;

            // Only the first input is converted; further inputs are not read.
            Stream inputStream = options.OpenInputStream(0);
            Document document = TryLoadDocument(inputStream);
            if (document == null)
            {
                return resultContainer;
            }

            // Only a File output sets the path that Save writes to and that the FileResult
            // reports.
            var outputDataSource = options.Outputs[0];
            if (outputDataSource.DataType == DataType.File)
            {
                outputFilePath = (outputDataSource as FileDataSource).Path;
            }

            using (document)
            {
                document.Save(outputFilePath, options.GetHtmlOptions());
            }

            resultContainer.ResultCollection.Add(new FileResult(outputFilePath));
            return resultContainer;
        }

        private ResultContainer ProcessToStreamWithEmbeddedResources(PdfToHtmlOptions options)
        {
            var resultContainer = new ResultContainer();
            Stream inputStream = options.OpenInputStream(0);
            Document document = TryLoadDocument(inputStream);
            if (document == null)
            {
                return resultContainer;
            }

            string fileName = StringDecryptor.GetString(-1480142488);

            var outputDataSource = options.Outputs[0];
            // OutputStream is assigned through the type name, so one value is shared rather than
            // held per options object. It is set on every call and held under a lock until the
            // save is done; any other output gets Stream.Null, so an earlier caller's stream is
            // never written again.
            lock (OutputStreamLock)
            {
                PdfToHtmlOptions.OutputStream = outputDataSource.DataType == DataType.Stream ? ((StreamDataSource)outputDataSource).Data : Stream.Null;

                using (document)
                {
                    document.Save(fileName, options.GetHtmlOptions());
                }
            }

            // The returned result wraps the stream that OpenOutputStream(0) gives for the first
            // output, opened after the save has finished.
            resultContainer.ResultCollection.Add(new StreamResult(options.OpenOutputStream(0)));
            return resultContainer;
        }

        /// <summary>
        /// Loads the PDF from the given stream and applies FreeMemory with the Html flag before
        /// returning it; a load failure surfaces as an exception from the Document constructor.
        /// </summary>
        private Document TryLoadDocument(Stream inputStream)
        {
            var document = new Document(inputStream);
            document.FreeMemory(ProcessingFlags.Html);
            return document;
        }

        private ResultContainer Process(HtmlToPdfOptions options)
        {
            // A BasePath, when set, is passed to the HtmlLoadOptions constructor so relative
            // resource references in the HTML can be resolved against it; otherwise the default
            // constructor is used.
            var htmlLoadOptions = options.BasePath != null ? new HtmlLoadOptions(options.BasePath) : new HtmlLoadOptions();
            return LoadHtml(htmlLoadOptions);
            // Copies the single-page, media type, layout and page-info settings onto the load
            // options before the document is opened, since they must be in place when the HTML is
            // read.
            ResultContainer LoadHtml(HtmlLoadOptions loadOptions)
            {
                loadOptions.IsRenderToSinglePage = options.IsRenderToSinglePage;
                loadOptions.HtmlMediaType = options.HtmlMediaType;
                loadOptions.PageLayoutOption = options.PageLayoutOption;
                loadOptions.PageInfo = options.PageInfo;
                Stream outputStream = null;
                using (var document = new Document(options.OpenInputStream(0), loadOptions))
                {
                    document.FreeMemory(ProcessingFlags.Html);
                    // The output stream is opened only after the HTML has loaded, so a load
                    // failure leaves no output stream open.
                    outputStream = options.OpenOutputStream(0);
                    try
                    {
                        document.Save(outputStream);
                    }
                    finally
                    {
                        // The output stream is disposed right after saving for file outputs. A stream
                        // output stays open, because the StreamResult below wraps this same instance.
                        if (options.Outputs[0].DataType != DataType.Stream)
                        {
                            SafeDisposeStream(outputStream);
                        }
                    }
                }

                IOperationResult result = null;
                var outputDataSource = options.Outputs[0];
                // An output whose DataType is neither File nor Stream leaves result null, and that
                // null is added to the container.
                switch (outputDataSource.DataType)
                {
                    case DataType.File:
                        result = new FileResult(((FileDataSource)outputDataSource).Path);
                        break;
                    case DataType.Stream:
                        result = new StreamResult(outputStream);
                        break;
                }

                var resultContainer = new ResultContainer();
                resultContainer.ResultCollection.Add(result);
                return resultContainer;
            }
        }

        /// <summary>
        /// Disposes a stream, doing nothing when it is null.
        /// </summary>
        private void SafeDisposeStream(Stream stream)
        {
            if (stream != null)
            {
                stream.Dispose();
            }
        }
        #endregion

        #region Implementation of IDisposable

        /// <inheritdoc />
        public void Dispose()
        {
        }
        #endregion
    }
}
