/*
 * Converts a PDF input into Word-format outputs through the plugin interface. Process checks that
 * the options are PdfToDocOptions and passes them to ConvertPdfToWord. That method opens input 0,
 * builds a Document in express conversion mode, and saves it once per configured output, either to
 * a path or to a stream, using the save options taken from the options object. Each save adds a
 * matching FileResult or StreamResult to the returned container, in output order. The document is
 * disposed in a finally block once the loop ends or a save throws. Dispose itself does nothing.
 */
using DraneZo.LowCode;
using System;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// PDF to any Word format document converter plugin
    /// </summary>
    public sealed class DocConverter : IPlugin, IDisposable
    {
        /// <summary>
        /// Process method
        /// </summary>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
                throw new ArgumentException("Operation options cannot be null!", nameof(options));

            PdfToDocOptions docOptions;

            // Any other IPluginOptions implementation ends in InvalidOperationException before any
            // input is opened.
            if (options is PdfToDocOptions)
                docOptions = (options as PdfToDocOptions);
            else 
            {
                throw new InvalidOperationException("Wrong options type exception!");
            }

            return ConvertPdfToWord(docOptions);
        }

        /// <summary>
        /// Releases resources held by the converter
        /// </summary>
        public void Dispose()
        {
        }

        private ResultContainer ConvertPdfToWord(PdfToDocOptions options)
        {
            var container = new ResultContainer();

            // Only input 0 is converted; the one loaded document is reused for every output below.
            var inputStream = options.OpenInputStream(0);
            var pdfDocument = CreatePdfDocStream(inputStream);

            if (pdfDocument == null)
                return container;

            StreamDataSource source;
            FileDataSource fileSource;
            IDataSource dataSource;

            StreamResult streamResult = null;
            FileResult fileResult;

            string resultPath = string.Empty;
            Stream resultStream = null;

            // The finally block disposes the document even if a save part way through throws, and
            // results already added are lost with the exception.
            try
            {
            for (int i = 0; i < options.Outputs.Count; i++)
            {
                dataSource = options.Outputs[i];

                // Outputs whose DataType is neither File nor Stream match no case and are skipped,
                // so they add nothing to the container.
                switch (dataSource.DataType)
                {
                    case DataType.File:
                        fileSource = dataSource as FileDataSource;
                        if (fileSource != null)
                            resultPath = fileSource.Path;
                        pdfDocument.Save(resultPath, options.GetDocSaveOptions());

                        fileResult = new FileResult(fileSource.Path);
                        container.ResultCollection.Add(fileResult);
                        break;
                    case DataType.Stream:
                        source = dataSource as StreamDataSource;
                        if (source != null)
                            resultStream = source.Data;
                        pdfDocument.Save(resultStream, options.GetDocSaveOptions());

                        // The result wraps the same stream object the caller supplied in the
                        // output, not a copy, so the caller reads the converted data from its own
                        // stream.
                        streamResult = new StreamResult(resultStream);
                        container.ResultCollection.Add(streamResult);
                        break;
                }
            }

            }
            finally
            {
            // Disposed after every output has been written, or when a save fails.
            pdfDocument?.Dispose();
            }

            return container;
        }
        private Document CreatePdfDocStream(Stream stream)
        {
            var document = new Document(stream);
            document.SetConversionMode(ConversionMode2.Express);
            return document;
        }

    }
}
