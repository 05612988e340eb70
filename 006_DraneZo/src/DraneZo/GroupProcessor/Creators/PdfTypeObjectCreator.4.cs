/*
 * Builds PdfTypeExtractor instances from a file path or a stream, with or without a password. Each
 * overload first calls eqbx with the buffer size and async flag. If that throws any exception, it
 * calls eqby with only the source and password. Either way it returns the same extractor.
 */
using System;
using System.IO;

namespace DraneZo.GroupProcessor.Creators
{
    /// <summary>
    /// Provides methods for creating pdf extractor.
    /// </summary>
    public class PdfTypeObjectCreator
    {
		public IPdfTypeExtractor CreateExtractor(string pdfDocumentPath, int bufferSize, bool allowAsyncInitialization)
		{
			PdfTypeExtractor extractor = new PdfTypeExtractor();
			try
			{
				extractor.eqbx(pdfDocumentPath, bufferSize, allowAsyncInitialization);
			}
			catch (Exception)
			{
				// The bufferSize and allowAsyncInitialization arguments are dropped on this path,
				// and an exception thrown by eqby is not caught, so it reaches the caller.
				extractor.eqby(pdfDocumentPath);
			}
			return extractor;
		}

		public IPdfTypeExtractor CreateExtractor(Stream pdfDocumentStream, int bufferSize, bool allowAsyncInitialization)
		{
			PdfTypeExtractor extractor = new PdfTypeExtractor();
			try
			{
				extractor.eqbx(pdfDocumentStream, bufferSize, allowAsyncInitialization);
			}
			catch (Exception)
			{
				extractor.eqby(pdfDocumentStream);
			}
			return extractor;
		}

		public IPdfTypeExtractor CreateExtractor(string pdfDocumentPath, string password, int bufferSize, bool allowAsyncInitialization)
		{
			PdfTypeExtractor extractor = new PdfTypeExtractor();
			try
			{
				extractor.eqbx(pdfDocumentPath, password, bufferSize, allowAsyncInitialization);
			}
			catch (Exception)
			{
				extractor.eqby(pdfDocumentPath, password);
			}
			return extractor;
		}

		/// <summary>
		/// Same try-then-fallback order as the path overload with a password; the stream is passed
		/// unchanged to both calls.
		/// </summary>
		public IPdfTypeExtractor CreateExtractor(Stream pdfDocumentStream, string password, int bufferSize, bool allowAsyncInitialization)
		{
			PdfTypeExtractor extractor = new PdfTypeExtractor();
			try
			{
				extractor.eqbx(pdfDocumentStream, password, bufferSize, allowAsyncInitialization);
			}
			catch (Exception)
			{
				extractor.eqby(pdfDocumentStream, password);
			}
			return extractor;
		}
	}
}
