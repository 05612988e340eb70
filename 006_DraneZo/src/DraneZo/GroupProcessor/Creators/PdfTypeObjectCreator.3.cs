using System.IO;

namespace DraneZo.GroupProcessor.Creators
{
    /// <summary>
    /// A class for creating and initializing the object of the type <see cref="Pdf" />.
    /// </summary>
    public class PdfTypeObjectCreator
    {
        /// <summary>
        /// Creates the instance of the <see cref="Pdf" /> type.
        /// </summary>
        /// <param name="pdfDocumentPath">[Required] - The path to the source <see cref="Pdf" />-file.</param>
        /// <param name="bufferSize">A buffer size for reading the source file.</param>
        /// <param name="allowAsyncInitialization">To use async initialization.</param>
        /// <returns>Instance of processor object.</returns>
        public IPdfTypeExtractor CreateExtractor(string pdfDocumentPath, int bufferSize, bool allowAsyncInitialization)
        {
            // Any exception from bvjh is swallowed, and bvji is then called on the same extractor
            // with only the path, without the buffer size or async flag. An exception from that
            // second call reaches the caller.
            PdfTypeExtractor pdf = new PdfTypeExtractor();
            try
            {
                pdf.bvjh(pdfDocumentPath, bufferSize, allowAsyncInitialization);
            }
            catch (System.Exception)
            {
                pdf.bvji(pdfDocumentPath);
            }
            return pdf;
        }

        /// <summary>
        /// Creates the instance of the <see cref="Pdf" /> type.
        /// </summary>
        /// <param name="pdfDocumentStream">[Required] - The stream of the source <see cref="Pdf" /> file.</param>
        /// <param name="bufferSize">A buffer size for reading the source file.</param>
        /// <param name="allowAsyncInitialization">To use async initialization.</param>
        /// <returns>Instance of processor object.</returns>
        public IPdfTypeExtractor CreateExtractor(Stream pdfDocumentStream, int bufferSize, bool allowAsyncInitialization)
        {
            // Uses the same fallback as the path overload: on any exception, bvji receives the
            // same stream without the buffer size or async flag.
            PdfTypeExtractor pdf = new PdfTypeExtractor();
            try
            {
                pdf.bvjh(pdfDocumentStream, bufferSize, allowAsyncInitialization);
            }
            catch (System.Exception)
            {
                pdf.bvji(pdfDocumentStream);
            }
            return pdf;
        }

        /// <summary>
        /// Creates the instance of the <see cref="Pdf" /> type.
        /// </summary>
        /// <param name="pdfDocumentPath">[Required] - The path to the source <see cref="Pdf" />-file.</param>
        /// <param name="password">[Required] - The password of the source document.</param>
        /// <param name="bufferSize">A buffer size for reading the source file.</param>
        /// <param name="allowAsyncInitialization">To use async initialization.</param>
        /// <returns>Instance of processor object.</returns>
        public IPdfTypeExtractor CreateExtractor(string pdfDocumentPath, string password, int bufferSize, bool allowAsyncInitialization)
        {
            // The password is passed to both the first call and the fallback, and only the buffer
            // size and async flag are dropped on retry.
            PdfTypeExtractor pdf = new PdfTypeExtractor();
            try
            {
                pdf.bvjh(pdfDocumentPath, password, bufferSize, allowAsyncInitialization);
            }
            catch (System.Exception)
            {
                pdf.bvji(pdfDocumentPath, password);
            }
            return pdf;
        }

        /// <summary>
        /// Creates the instance of the <see cref="Pdf" /> type.
        /// </summary>
        /// <param name="pdfDocumentStream">[Required] - The stream of the source <see cref="Pdf" />-file.</param>
        /// <param name="password">[Required] - The password of the source document.</param>
        /// <param name="bufferSize">A buffer size for reading the source file.</param>
        /// <param name="allowAsyncInitialization">To use async initialization.</param>
        /// <returns>Instance of processor object.</returns>
        public IPdfTypeExtractor CreateExtractor(Stream pdfDocumentStream, string password, int bufferSize, bool allowAsyncInitialization)
        {
            // Uses the same fallback as the other overloads, passing the stream and password again
            // to bvji.
            PdfTypeExtractor pdf = new PdfTypeExtractor();
            try
            {
                pdf.bvjh(pdfDocumentStream, password, bufferSize, allowAsyncInitialization);
            }
            catch (System.Exception)
            {
                pdf.bvji(pdfDocumentStream, password);
            }
            return pdf;
        }
    }
}
