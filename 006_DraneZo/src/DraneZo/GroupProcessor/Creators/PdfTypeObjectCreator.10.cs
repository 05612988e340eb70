/*
 * Builds IPdfTypeExtractor instances from a file path or a stream, with or without a password. All
 * four overloads follow one pattern: create a PdfTypeExtractor, initialize it with the given
 * buffer size and async flag, and if initialization throws, call Dispose with the same source
 * arguments. The exception is not rethrown, so the caller receives the extractor either way.
 */
using System;
using System.IO;

namespace DraneZo.GroupProcessor.Creators
{
    /// <summary>
    /// Class responsible for creating instances of IPdfTypeExtractor type.
    /// </summary>
    public class PdfTypeObjectCreator
    {
        public IPdfTypeExtractor CreateExtractor(string pdfDocumentPath, int bufferSize, bool allowAsyncInitialization)
        {
            PdfTypeExtractor pdfTypeObject = new PdfTypeExtractor();
            try
            {
                // Any exception type is caught here. Dispose gets the same path that Initialize
                // received, and the instance is still returned afterwards rather than null.
                pdfTypeObject.Initialize(pdfDocumentPath, bufferSize, allowAsyncInitialization);
            }
            catch (Exception)
            {
                pdfTypeObject.Dispose(pdfDocumentPath);
            }

            return pdfTypeObject;
        }

        public IPdfTypeExtractor CreateExtractor(Stream pdfDocumentStream, int bufferSize, bool allowAsyncInitialization)
        {
            PdfTypeExtractor pdfTypeObject = new PdfTypeExtractor();
            try
            {
                pdfTypeObject.Initialize(pdfDocumentStream, bufferSize, allowAsyncInitialization);
            }
            catch (Exception)
            {
                pdfTypeObject.Dispose(pdfDocumentStream);
            }

            return pdfTypeObject;
        }

        public IPdfTypeExtractor CreateExtractor(string pdfDocumentPath, string password, int bufferSize, bool allowAsyncInitialization)
        {
            PdfTypeExtractor pdfTypeObject = new PdfTypeExtractor();
            try
            {
                pdfTypeObject.Initialize(pdfDocumentPath, password, bufferSize, allowAsyncInitialization);
            }
            catch (Exception)
            {
                pdfTypeObject.Dispose(pdfDocumentPath, password);
            }

            return pdfTypeObject;
        }

        public IPdfTypeExtractor CreateExtractor(Stream pdfDocumentStream, string password, int bufferSize, bool allowAsyncInitialization)
        {
            PdfTypeExtractor pdfTypeObject = new PdfTypeExtractor();   
            try
            {
                // This follows the same flow as the other overloads, and the password is passed to
                // both Initialize and Dispose.
                pdfTypeObject.Initialize(pdfDocumentStream, password, bufferSize, allowAsyncInitialization);
            }
            catch (Exception)
            {
                pdfTypeObject.Dispose(pdfDocumentStream, password);
            }
             
            return pdfTypeObject;
        }
    }
}
