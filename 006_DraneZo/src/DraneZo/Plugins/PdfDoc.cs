using System;
using System.IO;

using DraneZo;
using DraneZo.Plugins;

namespace DraneZo.Plugins
{
    /// <summary>
    /// Represents a class for converting Pdf documents.
    /// </summary>
    public sealed class PdfDoc : IPlugin, IDisposable
    {
        /// <summary>
        /// Processes the specified options and returns a ResultContainer object.
        /// </summary>
        /// <param name="options">The options to process.</param>
        /// <returns>A ResultContainer object.</returns>
        /// <exception cref="ArgumentException">Thrown when the options parameter is null.</exception>
        /// <exception cref="InvalidOperationException">Thrown when converting options to PdfToDocOptions object fails.</exception>
        public ResultContainer Process(IPluginOptions options)
        {
            // Null is reported as ArgumentException, as in the chat plugin.
            if (options == null)
            {
                throw new ArgumentException("Options cannot be null.", nameof(options));
            }
            PdfToDocOptions pdfToDocOptions = options as PdfToDocOptions;
            if (pdfToDocOptions != null)
            {
                return PdfToDoc(pdfToDocOptions);
            }
            throw new InvalidOperationException("Converting options to PdfToDocOptions object failed.");
        }

        /// <summary>
        /// Disposes the PdfDoc class resources.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Converts a PDF document to a specified document format using the provided options.
        /// </summary>
        /// <param name="opt">The options for the PDF to document conversion.</param>
        /// <returns>
        /// A result container that contains the converted document and other information.
        /// </returns>
        private ResultContainer PdfToDoc(PdfToDocOptions opt)
        {
            ResultContainer results = new ResultContainer();
            Stream input = null;
            Stream output = null;
            string outPath = string.Empty;
            // Only the first input is converted; any others are ignored.
            input = opt.GetInputStream(0);

            var document = PreparePdfDocument(input);
            // Loading throws on bad input instead of returning null, so this branch is a guard
            // only.
            if (document == null)
            {
                return results;
            }
            IOperationResult result = null;
            try
            {
            // Every output gets the same document, saved with the same save options.
            foreach (IDataSource outDataSource in opt.Outputs)
            {
                switch (outDataSource.DataType)
                {
                    case DataType.File:
                        if (outDataSource is FileDataSource)
                        {
                            outPath = (outDataSource as FileDataSource).Path;
                        }

                        // File outputs are saved by path; the result records that same path.
                        document.Save(outPath,opt.GetSaveOption());

                        result = new FileResult((outDataSource as FileDataSource).Path);
                        results.ResultCollection.Add(result);

                        break;

                    case DataType.Stream:

                        if (outDataSource is StreamDataSource)
                        {
                            output = (outDataSource as StreamDataSource).Data;
                        }

                        // Written at the stream's current position, and left open for the caller.
                        document.Save(output, opt.GetSaveOption());
                        result = new StreamResult(output);
                        results.ResultCollection.Add(result);

                        break; // case DataType.Stream
                }
            }
            }
            finally
            {
                // Runs even if a save throws, so the document is always closed.
                document.Dispose();
            }

            return results;
        }

        /// <summary>
        /// Loads the PDF document from the stream and marks it as used by this plugin.
        /// </summary>
        /// <param name="stream">The input stream containing the PDF document.</param>
        /// <returns>The prepared PDF document.</returns>
        private Document PreparePdfDocument(Stream stream)
        {
            Document document = new Document(stream);
            // The document is marked as used by this plugin before any save.
            document.SetPluginType(PluginType.PdfDoc);
            return document;
        }
    }
}
