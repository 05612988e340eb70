using System;
using System.IO;

namespace DraneZo.GroupProcessor.Creators
{
    /// <summary>
    /// Creator of extractors for easy extracting of elements from existing documents
    /// </summary>
    public class PdfTypeObjectCreator
    {
        /// <summary>
        /// Create extractor by path to the PDF-file
        /// </summary>
        /// <param name="pdfDocumentPath">Path to the source PDF-file from document should be extracted</param>
        /// <param name="bufferSize">Amount of element indexes that will be stored in the buffer memory of the extractor on iteration of elements</param>
        /// <param name="allowAsyncInitialization">Flag whether initialization of elements will be in one thread, or in another thread (only for text elements)</param>
        /// <returns>Extractor</returns>
        public IPdfTypeExtractor CreateExtractor(string pdfDocumentPath, int bufferSize, bool allowAsyncInitialization)
        {
            var extractor = new PdfTypeExtractor();

            // Any exception from Initialize is swallowed. The extractor is disposed with the same
            // path and returned anyway, so callers get no exception on failure.
            try
            { extractor.Initialize(pdfDocumentPath, bufferSize, allowAsyncInitialization); }
            catch (Exception) { extractor.Dispose(pdfDocumentPath); }

            return extractor;
        }

        /// <summary>
        /// Create extractor by stream of the PDF-file
        /// </summary>
        /// <param name="pdfDocumentStream">Stream of the source PDF-file from document should be extracted</param>
        /// <param name="bufferSize">Amount of element indexes that will be stored in the buffer memory of the extractor on iteration of elements</param>
        /// <param name="allowAsyncInitialization">Flag whether initialization of elements will be in one thread, or in another thread (only for text elements)</param>
        /// <returns>Extractor</returns>
        public IPdfTypeExtractor CreateExtractor(Stream pdfDocumentStream, int bufferSize, bool allowAsyncInitialization)
        {
            var extractor = new PdfTypeExtractor();

            // Any exception from Initialize is swallowed. The extractor is disposed with the same
            // stream and returned anyway, so callers get no exception on failure.
            try
            { extractor.Initialize(pdfDocumentStream, bufferSize, allowAsyncInitialization); }
            catch (Exception) { extractor.Dispose(pdfDocumentStream); }

            return extractor;
        }

        /// <summary>
        /// Create extractor by path to the password protected PDF-file
        /// </summary>
        /// <param name="pdfDocumentPath">Path to the source PDF-file from document should be extracted</param>
        /// <param name="password">Password of the PDF-file</param>
        /// <param name="bufferSize">Amount of element indexes that will be stored in the buffer memory of the extractor on iteration of elements</param>
        /// <param name="allowAsyncInitialization">Flag whether initialization of elements will be in one thread, or in another thread (only for text elements)</param>
        /// <returns>Extractor</returns>
        public IPdfTypeExtractor CreateExtractor(string pdfDocumentPath, string password, int bufferSize, bool allowAsyncInitialization)
        {
            var extractor = new PdfTypeExtractor();

            // Any exception from Initialize is swallowed. The extractor is disposed with the same
            // path and password and returned anyway, so callers get no exception on failure.
            try
            { extractor.Initialize(pdfDocumentPath, password, bufferSize, allowAsyncInitialization); }
            catch (Exception) { extractor.Dispose(pdfDocumentPath, password); }

            return extractor;
        }

        /// <summary>
        /// Create extractor by stream of the password protected PDF-file
        /// </summary>
        /// <param name="pdfDocumentStream">Stream of the source PDF-file from document should be extracted</param>
        /// <param name="password">Password of the PDF-file</param>
        /// <param name="bufferSize">Amount of element indexes that will be stored in the buffer memory of the extractor on iteration of elements</param>
        /// <param name="allowAsyncInitialization">Flag whether initialization of elements will be in one thread, or in another thread (only for text elements)</param>
        /// <returns>Extractor</returns>
        public IPdfTypeExtractor CreateExtractor(Stream pdfDocumentStream, string password, int bufferSize, bool allowAsyncInitialization)
        {
            var extractor = new PdfTypeExtractor();

            // Any exception from Initialize is swallowed. The extractor is disposed with the same
            // stream and password and returned anyway, so callers get no exception on failure.
            try
            { extractor.Initialize(pdfDocumentStream, password, bufferSize, allowAsyncInitialization); }
            catch (Exception) { extractor.Dispose(pdfDocumentStream, password); }

            return extractor;
        }
    }
}
