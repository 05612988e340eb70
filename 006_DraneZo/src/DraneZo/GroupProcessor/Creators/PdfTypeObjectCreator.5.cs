/*
 * Builds PdfExtractor objects from a file path or a stream, with or without a password. Each
 * overload creates the extractor, calls cria with every argument and, if that throws, calls crib
 * with only the source and password, then returns the extractor.
 */
namespace DraneZo.GroupProcessor.Creators
{
	using System;
	using System.IO;

	public class PdfTypeObjectCreator
	{
		public IPdfTypeExtractor CreateExtractor(string pdfDocumentPath, int bufferSize,
			bool allowAsyncInitialization)
		{
			PdfExtractor result = new PdfExtractor();

			try
			{
				result.cria(pdfDocumentPath, bufferSize, allowAsyncInitialization);
			}
			catch (Exception)
			{
				// Any exception from cria ends up here. The buffer size and async flag are
				// dropped, and an exception thrown by crib is not caught, so it reaches the
				// caller.
				result.crib(pdfDocumentPath);
			}

			return result;
		}

		public IPdfTypeExtractor CreateExtractor(Stream pdfDocumentStream, int bufferSize,
			bool allowAsyncInitialization)
		{
			PdfExtractor result = new PdfExtractor();

			try
			{
				result.cria(pdfDocumentStream, bufferSize, allowAsyncInitialization);
			}
			catch (Exception)
			{
				result.crib(pdfDocumentStream);
			}

			return result;
		}

		public IPdfTypeExtractor CreateExtractor(string pdfDocumentPath, string password, int bufferSize,
			bool allowAsyncInitialization)
		{
			PdfExtractor result = new PdfExtractor();

			try
			{
				result.cria(pdfDocumentPath, password, bufferSize, allowAsyncInitialization);
			}
			catch (Exception)
			{
				result.crib(pdfDocumentPath, password);
			}

			return result;
		}

		public IPdfTypeExtractor CreateExtractor(Stream pdfDocumentStream, string password, int bufferSize,
			bool allowAsyncInitialization)
		{
			PdfExtractor result = new PdfExtractor();

			try
			{
				result.cria(pdfDocumentStream, password, bufferSize, allowAsyncInitialization);
			}
			catch (Exception)
			{
				// Same retry as the path overloads, with the password still passed to crib.
				result.crib(pdfDocumentStream, password);
			}

			return result;
		}
	}
}
