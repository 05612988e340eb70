/*
 * Builds PdfTypeExtractor instances from a path or a stream, with or without a password. Each
 * overload first calls Initialize with the buffer size and async flag; if that throws any
 * exception, the exception is discarded and InitializeFallback runs with only the source and
 * password, so those two settings play no part on that route. An exception from the fallback
 * itself reaches the caller.
 */
using System.IO;

namespace DraneZo.GroupProcessor.Creators
{
	public class PdfTypeObjectCreator
	{
		public IPdfTypeExtractor CreateExtractor(string pdfDocumentPath, int bufferSize,
			bool allowAsyncInitialization)
		{
			var extractor = new PdfTypeExtractor();

			try
			{
				extractor.Initialize(pdfDocumentPath, bufferSize, allowAsyncInitialization);
			}
			catch (System.Exception)
			{
				extractor.InitializeFallback(pdfDocumentPath);
			}

			return extractor;
		}

		/// <summary>
		/// The same stream object goes to both attempts; nothing here resets its position between
		/// them.
		/// </summary>
		public IPdfTypeExtractor CreateExtractor(Stream pdfDocumentStream, int bufferSize,
			bool allowAsyncInitialization)
		{
			var extractor = new PdfTypeExtractor();
			try
			{
				extractor.Initialize(pdfDocumentStream, bufferSize, allowAsyncInitialization);
			}
			catch (System.Exception)
			{
				extractor.InitializeFallback(pdfDocumentStream);
			}

			return extractor;
		}

		public IPdfTypeExtractor CreateExtractor(string pdfDocumentPath, string password, int bufferSize, bool allowAsyncInitialization)
		{
			var extractor = new PdfTypeExtractor();

			try
			{
				extractor.Initialize(pdfDocumentPath, password, bufferSize, allowAsyncInitialization);
			}
			catch (System.Exception)
			{
				extractor.InitializeFallback(pdfDocumentPath, password);
			}

			return extractor;
		}

		public IPdfTypeExtractor CreateExtractor(Stream pdfDocumentStream, string password, int bufferSize, bool allowAsyncInitialization)
		{
			var extractor = new PdfTypeExtractor();

			try
			{
				extractor.Initialize(pdfDocumentStream, password, bufferSize, allowAsyncInitialization);
			}
			catch (System.Exception)
			{
				extractor.InitializeFallback(pdfDocumentStream, password);
			}

			return extractor;
		}
	}
}
