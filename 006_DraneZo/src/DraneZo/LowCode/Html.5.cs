/*
 * Plugin that converts PDF to HTML and HTML to PDF. Process picks the path from the options type
 * and throws for any other type. PDF to HTML either saves to the first output's file path or, in
 * embedded-resources stream mode, sets the type-wide CustomMarkupStream under a shared lock before
 * saving. HTML to PDF builds load settings from the options, loads input 0 and saves into the
 * stream opened for output 0. Only the first input and first output are ever used.
 */
using System;
using System.IO;

namespace DraneZo.LowCode
{
    public sealed class Html : IPlugin, IDisposable
    {
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new ArgumentException("options ", "options");
            }

            var toHtmlOptions = options as PdfToHtmlOptions;
            if (toHtmlOptions != null)
            {
                // Only the embedded-resources stream mode takes the locked path; every other
                // output data type goes through ConvertToHtml.
                if (toHtmlOptions.OutputDataType == PdfToHtmlOptions.SaveDataType.StreamWithEmbeddedResources)
                {
                    return ConvertToHtmlStreamWithEmbeddedResources(toHtmlOptions);
                }

                return ConvertToHtml(toHtmlOptions);
            }

            var toPdfOptions = options as HtmlToPdfOptions;
            if (toPdfOptions != null)
            {
                return ConvertToPdf(toPdfOptions);
            }

            throw new InvalidOperationException("option is not supported ");
        }

        private ResultContainer ConvertToHtml(PdfToHtmlOptions options)
        {
            var resultContainer = new ResultContainer();

            var outputFile = string.Empty;
            var inputStream = options.OpenInputStream(0);
            var pdf = LoadDocument(inputStream);
            if (pdf == null)
            {
                return resultContainer;
            }

            // Only the first output is read; an empty Outputs list makes this index throw.
            var targetDataSource = options.Outputs[0];
            if (targetDataSource.DataType == DataType.File)
            {
                outputFile = (targetDataSource as FileDataSource).Path;
            }

            using (pdf)
            {
                pdf.Save(outputFile, options.GetHtmlSaveOptions());
            }
            resultContainer.ResultCollection.Add(new FileResult(outputFile));

            return resultContainer;
        }

        private ResultContainer ConvertToHtmlStreamWithEmbeddedResources(PdfToHtmlOptions options)
        {
            var resultContainer = new ResultContainer();

            var inputStream = options.OpenInputStream(0);
            var pdf = LoadDocument(inputStream);
            if (pdf == null)
            {
                return resultContainer;
            }

            // The save uses this fixed name whatever the output type; only the stream assignment
            // below depends on the output.
            string path = "output.html";
            var targetDataSource = options.Outputs[0];
            // This is set on the type, not on this options object, so it is set on every call and
            // held under a lock until the save is done. Any other output gets Stream.Null, so an
            // earlier caller's stream is never written again.
            lock (CustomMarkupStreamLock)
            {
                PdfToHtmlOptions.CustomMarkupStream = targetDataSource.DataType == DataType.Stream ? (targetDataSource as StreamDataSource).Data : Stream.Null;

                using (pdf)
                {
                    pdf.Save(path, options.GetHtmlSaveOptions());
                }
            }

            // Built outside the lock: the StreamResult wraps whatever OpenOutputStream(0) returns
            // after the save has finished.
            resultContainer.ResultCollection.Add(new StreamResult(options.OpenOutputStream(0)));

            return resultContainer;
        }

        /// <summary>
        /// Static, so one lock is shared by all Html instances, matching the type-wide
        /// CustomMarkupStream it guards; stream-mode conversions therefore run one at a time.
        /// </summary>
        private static readonly object CustomMarkupStreamLock = new object();

        /// <summary>
        /// Wraps the stream in a Document tagged with the Html operation flag; this method does not
        /// close the stream.
        /// </summary>
        private Document LoadDocument(Stream stream)
        {
            var doc = new Document(stream);
            doc.SetOperationFlag(DocumentFlag.Html);
            return doc;
        }

        /// <summary>
        /// Copies the base path and four layout settings from the options onto HtmlLoadOptions,
        /// loads input 0 with them and saves straight into output 0's stream.
        /// </summary>
        private ResultContainer ConvertToPdf(HtmlToPdfOptions options)
        {
            Document pdf;
            Stream outputStream;

            var resultContainer = new ResultContainer();

            HtmlLoadOptions loadOptions;
            // A null BasePath picks the parameterless constructor instead of passing null on.
            if (options.BasePath != null)
            {
                loadOptions = new HtmlLoadOptions(options.BasePath);
            }
            else
            {
                loadOptions = new HtmlLoadOptions();
            }

            loadOptions.IsRenderToSinglePage = options.IsRenderToSinglePage;
            loadOptions.HtmlMediaType = options.HtmlMediaType;
            loadOptions.PageLayoutOption = options.PageLayoutOption;
            loadOptions.PageInfo = options.PageInfo;

            outputStream = null;
            // A non-stream output's stream is disposed inside the using block, right after Save.
            using (pdf = new Document(options.OpenInputStream(0), loadOptions))
            {
                pdf.SetOperationFlag(DocumentFlag.Html);
                outputStream = options.OpenOutputStream(0);
                try
                {
                    pdf.Save(outputStream);
                }
                finally
                {
                    // A stream output stays open because it is handed back in the StreamResult
                    // below; a file output's stream is closed here even when Save throws.
                    if (options.Outputs[0].DataType != DataType.Stream)
                    {
                        CloseStreamIfRequired(outputStream);
                    }
                }
            }

            // A file output is reported by its path, since its stream is already closed; a stream
            // output is reported by the still-open stream.
            IOperationResult operationResult = null;
            var targetDataSource = options.Outputs[0];
            switch (targetDataSource.DataType)
            {
                case DataType.File:
                    operationResult = new FileResult((targetDataSource as FileDataSource).Path);
                    break;

                case DataType.Stream:
                    operationResult = new StreamResult(outputStream);
                    break;
            }
            resultContainer.ResultCollection.Add(operationResult);

            return resultContainer;
        }

        /// <summary>
        /// Disposes a non-null stream; null is ignored.
        /// </summary>
        private void CloseStreamIfRequired(Stream stream)
        {
            if (stream != null)
            {
                stream.Dispose();
            }
        }

        public void Dispose()
        {
        }
    }
}
