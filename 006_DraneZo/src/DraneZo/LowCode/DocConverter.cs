using System;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// The converter to the DOC format.
    /// </summary>
    public sealed class DocConverter : IPlugin
    {
        /// <summary>
        /// Processes the specified <see cref="IPluginOptions"/> object and returns the result.
        /// </summary>
        /// <param name="options">An IPluginOptions object that provides information about the output document type, the source file that will be converted to the required format, and the location where the converted file should be saved.</param>
        /// <returns>Processed data</returns>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                // A null options object raises ArgumentException, not ArgumentNullException,
                // naming the options parameter.
                throw new ArgumentException(ExceptionMessages.ArgumentCannotBeNull, nameof(options));
            }

            // Only PdfToDocOptions is accepted. Any other IPluginOptions type raises
            // InvalidOperationException.
            if (options is PdfToDocOptions docOptions)
            {
                return ConvertPdfToDoc(docOptions);
            }
            else
            {
                throw new InvalidOperationException("Invalid IPluginOptions");
            }
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
        }

        private ResultContainer ConvertPdfToDoc(PdfToDocOptions conversionOptions)
        {
            var result = new ResultContainer();
            DraneZo.Document document;
            IOperationResult converterResult;
            Stream dummyStream = null;
            string filePath = string.Empty;

            // Only the first input is read, and any further inputs are ignored.
            var pdfStream = conversionOptions.GetInputStream(0);
            document = LoadDocumentFromStream(pdfStream);

            if (document == null)
            {
                return result;
            }

            converterResult = null;

            try
            {

            // The one loaded document is saved once per output, and results are added in output
            // order.
            foreach (var target in conversionOptions.Outputs)
            {
                switch (target.DataType)
                {
                    case DataType.File:
                        if (target is FileDataSource)
                        {
                            filePath = (target as FileDataSource).Path;
                        }

                        document.Save(filePath, conversionOptions.GetDocSaveOptions());
                        converterResult = new FileResult((target as FileDataSource).Path);
                        result.ResultCollection.Add(converterResult);
                        break;

                    case DataType.Stream:
                        if (target is StreamDataSource)
                        {
                            dummyStream = (target as StreamDataSource).Data;
                        }

                        // The caller's stream is written but not closed here, and the result wraps
                        // that same stream.
                        document.Save(dummyStream, conversionOptions.GetDocSaveOptions());
                        converterResult = new StreamResult(dummyStream);
                        result.ResultCollection.Add(converterResult);
                        break;
                    // Outputs of any other data type are skipped and add no result.
                    default:
                        break;
                }

            }

            }
            finally
            {
                // Disposed only after every output is saved or a save fails, because all saves share this document.
                document.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Loads the document from stream
        /// </summary>
        /// <param name="pdfStream">The PDF stream.</param>
        private Document LoadDocumentFromStream(Stream pdfStream)
        {
            var document = new Document(pdfStream);
            // The flags are applied right after loading, so they are in place before any Save.
            document.ApplyProcessingFlags(ProcessingFlags.PdfToDoc);
            return document;
        }
    }
}
