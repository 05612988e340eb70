namespace DraneZo.LowCode
{
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Class to process Pdf to Doc conversion
    /// </summary>
    public sealed class DocConverter : IPlugin, IDisposable
    {
        #region Public methods

        /// <summary>
        /// Method to initiate processing.
        /// </summary>
        /// <param name="options">Options, representing PDF document to process.</param>
        /// <returns>Container, contatining resulting output.</returns>
        public ResultContainer Process(IPluginOptions options)
        {
            PdfToDocOptions pdfToDocOptions = default(PdfToDocOptions);

            // Null is rejected before the type check, so it raises ArgumentException rather than
            // InvalidOperationException.
            if (null == options)
            {
                throw new ArgumentException(StringDecryptor.GetString(-1480430675), StringDecryptor.GetString(-1480143819));
            }

            // Any options type other than PdfToDocOptions ends in InvalidOperationException.
            PdfToDocOptions castoptions = options as PdfToDocOptions;
            if (castoptions != null)
            {
                pdfToDocOptions = castoptions;
            }

            if (null != pdfToDocOptions)
            {
                return ConvertDocument(pdfToDocOptions);
            }
            else
            {
                throw new InvalidOperationException(StringDecryptor.GetString(-1480143810));
            }
        }

        /// <summary>
        /// Disposing method
        /// </summary>
        public void Dispose()
        {
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Method to process conversion.
        /// </summary>
        /// <param name="options">Options to process task.</param>
        /// <returns>Container with results.</returns>
        private ResultContainer ConvertDocument(PdfToDocOptions options)
        {
            ResultContainer rc = new ResultContainer();
            Document doc;
            IOperationResult result;
            Stream outStream = null;
            string outFile = string.Empty;

            // Only the first input, at index 0, is loaded and converted.
            Stream inpStream = options.OpenInputStream(0);
            doc = LoadDocument(inpStream);

            // If loading gives null, an empty container is returned and no output is written.
            if (null == doc)
            {
                return rc;
            }

            result = null;

            try
            {

            // The same loaded document is saved once per output, with one result per output in
            // output order. Outputs of other data types are skipped and add no result.
            foreach (IDataSource da in options.Outputs)
            {
                switch (da.DataType)
                {
                    case DataType.File:
                        if (da is FileDataSource)
                        {
                            outFile = (da as FileDataSource).Path;
                        }
                        doc.Save(outFile, options.GetDocSaveOptions());
                        result = new FileResult((da as FileDataSource).Path);
                        rc.ResultCollection.Add(result);
                        break;
                    case DataType.Stream:
                        if (da is StreamDataSource)
                        {
                            outStream = (da as StreamDataSource).Data;
                        }
                        doc.Save(outStream, options.GetDocSaveOptions());
                        result = new StreamResult(outStream);
                        rc.ResultCollection.Add(result);
                        break;
                    default:
                        break;
                }
            }

            }
            finally
            {
                // The document is disposed after the last output is saved or a save fails, since
                // every save uses it.
                doc.Dispose();
            }
            return rc;
        }

        /// <summary>
        /// Loads the document from a stream
        /// </summary>
        /// <param name="stream">Stream with the document</param>
        private Document LoadDocument(Stream stream)
        {
            Document pdfDocument = new Document(stream);
            // The flag is set right after loading, before any save, so every save in
            // ConvertDocument sees it.
            pdfDocument.SetProcessingFlags(ProcessingFlags.DocConversion);
            return pdfDocument;
        }
        #endregion
    }
}
