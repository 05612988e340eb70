/*
 * Converts between PDF and HTML as a plugin. Process picks the direction from the runtime type of
 * the options and, for PDF to HTML, also from OutputDataType. Each conversion opens a Document on
 * input stream 0, tags it with the Html processing flag, saves it to output 0, and returns a
 * ResultContainer holding one FileResult or StreamResult. The embedded-resources route writes
 * through the static PdfToHtmlOptions.collectedOutput, so a static lock keeps one call's target
 * from being swapped by another during its save. Dispose holds no state and does nothing.
 */
using System;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// PDF HTML Converter
    /// </summary>
    public sealed class Html : IPlugin, IDisposable
    {
        private static readonly object collectedOutputLock = new object();

        public ResultContainer Process(IPluginOptions options)
        {
            PdfToHtmlOptions pdfToHtmlOptions = default;
            HtmlToPdfOptions htmlToPdfOptions = default;
            if (options == null)
            {
                // A null options argument fails at once with ArgumentException; any options type
                // other than the two handled below gets InvalidOperationException.
                throw new ArgumentException(StringResource.OptionIsRequired, nameof(options));
            }
            else if (options is PdfToHtmlOptions pdfToRtfOption)
            {
                pdfToHtmlOptions = pdfToRtfOption;
                // Only StreamWithEmbeddedResources takes the locked route; every other
                // OutputDataType value goes to the plain route.
                if (pdfToHtmlOptions.OutputDataType == PdfToHtmlOptions.SaveDataType.StreamWithEmbeddedResources)
                    return ConvertPdfToHtmlWithEmbeddedResources(pdfToHtmlOptions);
                else 
                    return ConvertPdfToHtml(pdfToHtmlOptions);
            }
            else if (options is HtmlToPdfOptions htmlToPdf)
            {
                htmlToPdfOptions = htmlToPdf;
                return ConvertHtmlToPdf(htmlToPdfOptions);
            }
            else
            {
                throw new InvalidOperationException(StringResource.NotSupportedOperation);
            }
        }

        // Conversion from PDF into HTML document
        private ResultContainer ConvertPdfToHtml(PdfToHtmlOptions pdfToHtmlOptions)
        {
            ResultContainer results = new ResultContainer();
            string tempFile = string.Empty;
            // Only the first input is converted; other inputs in the options are ignored here.
            var pdf = GetDocument(pdfToHtmlOptions.OpenInputStream(0));
            if (pdf == null)
                return results;

            var outputData = pdfToHtmlOptions.Outputs[0];
            // When output 0 is a file data source, its path is the save target and also the path
            // reported in the FileResult.
            if (outputData.DataType == DataType.File)
                tempFile = ((FileDataSource)outputData).Path;
            // The using disposes the document once Save returns or throws.
            using (pdf)
                pdf.Save(tempFile, pdfToHtmlOptions.GetHtmlOptions());
            results.ResultCollection.Add(new FileResult(tempFile));

            return results;
        }

        // Conversion from PDF into HTML document with embedded resources
        private ResultContainer ConvertPdfToHtmlWithEmbeddedResources(PdfToHtmlOptions pdfToHtmlOptions)
        {
            ResultContainer results = new ResultContainer();
            
            var pdf = GetDocument(pdfToHtmlOptions.OpenInputStream(0));
            if (pdf == null)
                return results;
            // Save is given this fixed name while collectedOutput points at the caller's stream;
            // the returned result is taken from OpenOutputStream(0), not from this name.
            string tempFile = "tmp.html";
            var output = pdfToHtmlOptions.Outputs[0];
            // The lock spans both setting collectedOutput and the save, because the field is
            // static and shared by every call.
            lock (collectedOutputLock)
            {
                // Set on every call: any other output gets Stream.Null, so an earlier caller's
                // stream is never written again.
                PdfToHtmlOptions.collectedOutput = output.DataType == DataType.Stream ? ((StreamDataSource)output).Data : Stream.Null;
                using (pdf)
                {
                    pdf.Save(tempFile, pdfToHtmlOptions.GetHtmlOptions());
                }
            }

            // The output stream is opened only after the lock is released and the document is
            // disposed.
            results.ResultCollection.Add(new StreamResult(pdfToHtmlOptions.OpenOutputStream(0)));

            return results;
        }

        /// <summary>
        /// The caller owns the returned document and must dispose it.
        /// </summary>
        private Document GetDocument(Stream inputStream)
        {
            var pdf = new Document(inputStream);
            pdf.SetProcessingFlag(ProcessingFlags.Html);
            return pdf;
        }

        // Conversion from Html into PDF document
        private ResultContainer ConvertHtmlToPdf(HtmlToPdfOptions htmlToPdfOptions)
        {
            ResultContainer container = new ResultContainer();

            // A non-null BasePath is given to the load options, where it serves as the path for
            // external resource files.
            HtmlLoadOptions loadOptions = (htmlToPdfOptions.BasePath != null)
                                              ? new HtmlLoadOptions(htmlToPdfOptions.BasePath)
                                              : new HtmlLoadOptions();
            // The remaining settings are copied onto the load options before the document is
            // created from them.
            loadOptions.IsRenderToSinglePage = htmlToPdfOptions.IsRenderToSinglePage;
            loadOptions.HtmlMediaType = htmlToPdfOptions.HtmlMediaType;
            loadOptions.PageLayoutOption = htmlToPdfOptions.PageLayoutOption;
            loadOptions.PageInfo = htmlToPdfOptions.PageInfo;
            // Declared outside the using block so the stream is still reachable for the
            // StreamResult after the document is disposed.
            Stream resultStream = null;
            using (Document document = new Document(htmlToPdfOptions.OpenInputStream(0), loadOptions))
            {
                document.SetProcessingFlag(ProcessingFlags.Html);
                resultStream = htmlToPdfOptions.OpenOutputStream(0);
                try
                {
                    document.Save(resultStream);
                }
                finally
                {
                    // The output is disposed straight after the save, except for stream outputs,
                    // whose stream is handed back in the returned StreamResult.
                    if (htmlToPdfOptions.Outputs[0].DataType != DataType.Stream)
                        CloseStream(resultStream);
                }
            }
            IOperationResult operationResult = null;
            var outputData = htmlToPdfOptions.Outputs[0];
            // File outputs report their path; stream outputs return the stream that was left open
            // above.
            switch (outputData.DataType)
            {
                case DataType.File:
                    operationResult = new FileResult(((FileDataSource)outputData).Path);
                    break;
                case DataType.Stream:
                    operationResult = new StreamResult(resultStream);
                    break;
            }

            container.ResultCollection.Add(operationResult);

            return container;
        }

        /// <summary>
        /// Tolerates null so callers need not check whether the stream was ever opened.
        /// </summary>
        private void CloseStream(Stream stream)
        {
            if (stream != null)
                stream.Dispose();
        }

        #region IDisposable Support
        public void Dispose()
        {
        }
        #endregion IDisposable Support
    }
}
