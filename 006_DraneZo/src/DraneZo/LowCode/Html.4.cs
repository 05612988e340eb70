/*
 * Routes plugin options to a PDF-to-HTML or HTML-to-PDF conversion, each loading a Document,
 * marking it for HtmlConversion, saving it and wrapping the output in a ResultContainer.
 * PDF-to-HTML splits by output type. A stream with embedded resources goes through a static stream
 * slot on PdfToHtmlOptions, guarded by a shared lock, and any other output is saved to a file
 * path. HTML-to-PDF copies load settings from its options and closes the output stream only when
 * it is not caller-supplied.
 */
using System;
using System.IO;

namespace DraneZo.LowCode
{
    public sealed class Html : IPlugin, IDisposable
    {
        /// <summary>
        /// Static, so one lock serializes embedded-resource saves across all Html instances that
        /// share the static PdfToHtmlOptions.htmlOutputStream.
        /// </summary>
        private static readonly object htmlOutputStreamLock = new object();

        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
                throw new ArgumentException("options can't be null", "options");

            if (options is PdfToHtmlOptions pdfToHtmlOptions)
            {
                if (pdfToHtmlOptions.OutputDataType == PdfToHtmlOptions.SaveDataType.StreamWithEmbeddedResources)
                    return PdfToHtmlWithEmbeddedResources(pdfToHtmlOptions);

                return PdfToHtml(pdfToHtmlOptions);
            }

            if (options is HtmlToPdfOptions htmlToPdfOptions)
                return HtmlToPdf(htmlToPdfOptions);
            
            // Options of any other type, including other IPluginOptions, throw.
            throw new InvalidOperationException("Unexpected options");
        }

        private ResultContainer PdfToHtml(PdfToHtmlOptions options)
        {
            ResultContainer resultContainer = new ResultContainer();
            // Stays empty unless the first output is a FileDataSource, and this value is what Save
            // and FileResult receive.
            string resultFile = string.Empty;
            
            var inputStream = options.OpenInputStream(0);
            
            var document = CreateDocument(inputStream);
            if (document == null)
                return resultContainer;
            
            var output = options.Outputs[0];
            if (output.DataType == DataType.File)
                resultFile = (output as FileDataSource).Path;

            // The using disposes the document once the save completes or throws.
            using (document)
            {
                document.Save(resultFile, options.GetHtmlSaveOptions());
            }
            
            resultContainer.ResultCollection.Add(new FileResult(resultFile));

            return resultContainer;
        }

        private ResultContainer PdfToHtmlWithEmbeddedResources(PdfToHtmlOptions options)
        {
            ResultContainer resultContainer = new ResultContainer();
            
            var inputStream = options.OpenInputStream(0);
            
            var document = CreateDocument(inputStream);
            if (document == null)
                return resultContainer;
            
            // A fixed name is handed to Save, while the destination stream is the one set inside
            // the lock below.
            var fileName = "embedded_resources";
            
            var output = options.Outputs[0];
            // The output stream is placed on PdfToHtmlOptions before Save and held under a lock
            // until the save is done. Any other output gets Stream.Null, so an earlier caller's
            // stream is never written again.
            lock (htmlOutputStreamLock)
            {
                PdfToHtmlOptions.htmlOutputStream = output.DataType == DataType.Stream ? (output as StreamDataSource).Data : Stream.Null;

                using (document)
                {
                    document.Save(fileName, options.GetHtmlSaveOptions());
                }
            }

            // Output 0 is opened again through OpenOutputStream after the lock is released, and
            // that stream is the one returned.
            resultContainer.ResultCollection.Add(new StreamResult(options.OpenOutputStream(0)));

            return resultContainer;
        }

        /// <summary>
        /// Loads the PDF from the stream and marks it for the HtmlConversion editor option before
        /// any save.
        /// </summary>
        private Document CreateDocument(Stream stream)
        {
            var document = new Document(stream);
            document.CheckLoadedWithEditor(DocumentOption.HtmlConversion);
            return document;
        }

        private ResultContainer HtmlToPdf(HtmlToPdfOptions options)
        {
            ResultContainer resultContainer = new ResultContainer();

            // The load settings are copied from the options before the document is built, because
            // they are passed to the Document constructor.
            var loadOptions = options.BasePath != null ? new HtmlLoadOptions(options.BasePath) : new HtmlLoadOptions();
            loadOptions.IsRenderToSinglePage = options.IsRenderToSinglePage;
            loadOptions.HtmlMediaType = options.HtmlMediaType;
            loadOptions.PageLayoutOption = options.PageLayoutOption;
            loadOptions.PageInfo = options.PageInfo;
            
            Stream outputStream = null;
            using (Document document = new Document(options.OpenInputStream(0), loadOptions))
            {
                document.CheckLoadedWithEditor(DocumentOption.HtmlConversion);
                
                outputStream = options.OpenOutputStream(0);
                try
                {
                    document.Save(outputStream);
                }
                finally
                {
                    // A file output is closed even when Save throws, but a Stream output stays
                    // open so the caller can read it from the StreamResult.
                    if (options.Outputs[0].DataType != DataType.Stream)
                        CloseStream(outputStream);
                }
            }

            IOperationResult result = null;
            
            var output = options.Outputs[0];
            // Only File and Stream outputs produce a result, so for any other data type result
            // stays null and null is added.
            switch (output.DataType)
            {
                case DataType.File:
                    result = new FileResult((output as FileDataSource).Path);
                    break;
                case DataType.Stream:
                    result = new StreamResult(outputStream);
                    break;
            }
            
            resultContainer.ResultCollection.Add(result);
            
            return resultContainer;
        }

        /// <summary>
        /// Null-tolerant, so a stream that was never opened can be passed in.
        /// </summary>
        private void CloseStream(Stream stream)
        {
            if (stream == null)
                return;
            
            stream.Dispose();
        }

        /// <summary>
        /// Holds nothing between calls, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
