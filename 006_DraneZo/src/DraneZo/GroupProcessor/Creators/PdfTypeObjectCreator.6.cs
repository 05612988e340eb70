/*
 * Builds a DocumentExtractor from a file path or a stream, with or without a password. Each
 * overload first calls cxmk with the buffer size and async flag. If that throws any exception, it
 * calls cxml with only the source and password. The extractor is returned either way.
 */
using System.IO;
using System;
using DraneZo;

namespace DraneZo.GroupProcessor.Creators;

public class PdfTypeObjectCreator
{
	public IPdfTypeExtractor CreateExtractor(string pdfDocumentPath, int bufferSize, bool allowAsyncInitialization)
	{
		DocumentExtractor extractor = new DocumentExtractor();
		try
		{
			extractor.cxmk(pdfDocumentPath, bufferSize, allowAsyncInitialization);
		}
		catch (Exception)
		{
			// The fallback drops bufferSize and allowAsyncInitialization, and any exception it
			// throws reaches the caller.
			extractor.cxml(pdfDocumentPath);
		}
		return extractor;
	}

	public IPdfTypeExtractor CreateExtractor(Stream pdfDocumentStream, int bufferSize, bool allowAsyncInitialization)
	{
		DocumentExtractor extractor = new DocumentExtractor();
		try
		{
			extractor.cxmk(pdfDocumentStream, bufferSize, allowAsyncInitialization);
		}
		catch (Exception)
		{
			extractor.cxml(pdfDocumentStream);
		}
		return extractor;
	}

	public IPdfTypeExtractor CreateExtractor(string pdfDocumentPath, string password, int bufferSize, bool allowAsyncInitialization)
	{
		DocumentExtractor extractor = new DocumentExtractor();
		try
		{
			extractor.cxmk(pdfDocumentPath, password, bufferSize, allowAsyncInitialization);
		}
		catch (Exception)
		{
			extractor.cxml(pdfDocumentPath, password);
		}
		return extractor;
	}

	public IPdfTypeExtractor CreateExtractor(Stream pdfDocumentStream, string password, int bufferSize, bool allowAsyncInitialization)
	{
		DocumentExtractor extractor = new DocumentExtractor();
		try
		{
			extractor.cxmk(pdfDocumentStream, password, bufferSize, allowAsyncInitialization);
		}
		catch (Exception)
		{
			extractor.cxml(pdfDocumentStream, password);
		}
		return extractor;
	}
}
