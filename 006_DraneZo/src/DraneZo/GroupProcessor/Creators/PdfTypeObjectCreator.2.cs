/*
 * Builds PDF type extractors from a path or a stream, with or without a password, and each
 * overload works the same way. It first tries a full Initialize. If that throws anything, the same
 * instance is set up with InitializeFallback instead.
 */
using System;
using System.IO;

namespace DraneZo.GroupProcessor.Creators
{
	public class PdfTypeObjectCreator
	{
		public IPdfTypeExtractor CreateExtractor(string pdfDocumentPath, int bufferSize, bool allowAsyncInitialization)
		{
            var generator = new PdfTypeExtractorImpl();
			try
			{
				generator.Initialize(pdfDocumentPath, bufferSize, allowAsyncInitialization);
			}
			catch (Exception)
			{
                // The fallback receives only the document source, so the buffer size and the
                // asynchronous flag are not applied. An exception thrown here propagates to the
                // caller.
                generator.InitializeFallback(pdfDocumentPath);
			}
            return generator;
		}

		public IPdfTypeExtractor CreateExtractor(Stream pdfDocumentStream, int bufferSize, bool allowAsyncInitialization)
		{
			var generator = new PdfTypeExtractorImpl();
			try
			{
                generator.Initialize(pdfDocumentStream, bufferSize, allowAsyncInitialization);
            }
			catch (Exception)
			{
                generator.InitializeFallback(pdfDocumentStream);
			}
            return generator;
		}

		public IPdfTypeExtractor CreateExtractor(string pdfDocumentPath, string password, int bufferSize, bool allowAsyncInitialization)
		{
            var generator = new PdfTypeExtractorImpl();
			try
			{
				generator.Initialize(pdfDocumentPath, password, bufferSize, allowAsyncInitialization);
			}
			catch (Exception)
			{
                // The password reaches the fallback as well, but the buffer size and the
                // asynchronous flag are dropped.
                generator.InitializeFallback(pdfDocumentPath, password);
			}
            return generator;
		}

		public IPdfTypeExtractor CreateExtractor(Stream pdfDocumentStream, string password, int bufferSize, bool allowAsyncInitialization)
		{
			var generator = new PdfTypeExtractorImpl();
			try
			{
                generator.Initialize(pdfDocumentStream, password, bufferSize, allowAsyncInitialization);
			}
			catch (Exception)
			{
                generator.InitializeFallback(pdfDocumentStream,password);
			}
            return generator;
		}
	}
}
