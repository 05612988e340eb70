namespace DraneZo.GroupProcessor.Creators
{
    using System.IO;
    using DraneZo.GroupProcessor.Extractors;

    /// <summary>
    /// Extractor provider class. Used to create various instances of Pdf extractors using different approaches.
    /// </summary>
    public class PdfTypeObjectCreator
    {
        /// <summary>
        /// Creates an instance of <see cref="IPdfTypeExtractor"/>.
        /// </summary>
        /// <param name="pdfDocumentPath">Pdf file path.</param>
        /// <param name="bufferSize">Buffer size to use while extracting Pdf.</param>
        /// <param name="allowAsyncInitialization">True to allow Pdf initization in multiple threads.</param>
        /// <returns></returns>
        public IPdfTypeExtractor CreateExtractor(string pdfDocumentPath, int bufferSize, bool allowAsyncInitialization)
        {
            // Any exception from the first attempt is swallowed, and the second call runs with the
            // same path. The fallback receives neither bufferSize nor allowAsyncInitialization. If
            // the fallback also throws, that exception reaches the caller; otherwise an extractor
            // is always returned.
            PdfExtractor extractor = new PdfExtractor();
            try
            {
                extractor.bacd(pdfDocumentPath, bufferSize, allowAsyncInitialization);
            }
            catch (System.Exception)
            {
                extractor.bace(pdfDocumentPath);
            }            
            return extractor;
        }

        /// <summary>
        /// Creates an instance of <see cref="IPdfTypeExtractor"/>.
        /// </summary>
        /// <param name="pdfDocumentStream">Stream of pdf source data.</param>
        /// <param name="bufferSize">Buffer size to use while extracting Pdf.</param>
        /// <param name="allowAsyncInitialization">True to allow Pdf initization in multiple threads.</param>
        /// <returns></returns>
        public IPdfTypeExtractor CreateExtractor(Stream pdfDocumentStream, int bufferSize, bool allowAsyncInitialization)
        {
            // Same two-step pattern as the path overload. Both attempts receive the same Stream
            // object, and this method neither disposes nor rewinds it.
            PdfExtractor extractor = new PdfExtractor();
            try
            {
                extractor.bacd(pdfDocumentStream, bufferSize, allowAsyncInitialization);
            }
            catch (System.Exception)
            {
                extractor.bace(pdfDocumentStream);
            }
            return extractor;
        }

        /// <summary>
        /// Creates an instance of <see cref="IPdfTypeExtractor"/>.
        /// </summary>
        /// <param name="pdfDocumentPath">Pdf file path.</param>
        /// <param name="password">Pdf file password.</param>
        /// <param name="bufferSize">Buffer size to use while extracting Pdf.</param>
        /// <param name="allowAsyncInitialization">True to allow Pdf initization in multiple threads.</param>
        /// <returns></returns>
        public IPdfTypeExtractor CreateExtractor(string pdfDocumentPath, string password, int bufferSize, bool allowAsyncInitialization)
        {
            // The password goes to both attempts, so a failure in the first call does not drop it
            // in the fallback.
            PdfExtractor extractor = new PdfExtractor();
            try
            {
                extractor.bacd(pdfDocumentPath, password, bufferSize, allowAsyncInitialization);
            }
            catch (System.Exception)
            {
                extractor.bace(pdfDocumentPath, password);
            }
            return extractor;
        }

        /// <summary>
        /// Creates an instance of <see cref="IPdfTypeExtractor"/>.
        /// </summary>
        /// <param name="pdfDocumentStream">Stream of pdf source data.</param>
        /// <param name="password">Pdf file password.</param>
        /// <param name="bufferSize">Buffer size to use while extracting Pdf.</param>
        /// <param name="allowAsyncInitialization">True to allow Pdf initization in multiple threads.</param>
        /// <returns></returns>
        public IPdfTypeExtractor CreateExtractor(Stream pdfDocumentStream, string password, int bufferSize, bool allowAsyncInitialization)
        {
            // Combines the stream and password rules: the same Stream object and the same password
            // are used for both attempts.
            PdfExtractor extractor = new PdfExtractor();
            try
            {
                extractor.bacd(pdfDocumentStream, password, bufferSize, allowAsyncInitialization);
            }
            catch (System.Exception)
            {
                extractor.bace(pdfDocumentStream, password);
            }
            return extractor;
        }
    }
}
