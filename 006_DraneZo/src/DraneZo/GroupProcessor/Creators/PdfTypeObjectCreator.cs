using System;
using System.IO;

namespace DraneZo.GroupProcessor.Creators;

/// <summary>
/// Builds text extractors for each combination of path or stream, with or without a password. Every
/// overload returns an extractor even when loading fails.
/// </summary>
public class PdfTypeObjectCreator
{
    /// <summary>
    /// Creates the extractor for text analysis from PDF document file.
    /// </summary>
    /// <param name="pdfDocumentPath">Path to the PDF document.</param>
    /// <param name="bufferSize">The buffer size to use for reads and writes to the underlying stream.</param>
    /// <param name="allowAsyncInitialization">if set to <c>true</c> [allow async initialization].</param>
    /// <returns>Text extractor</returns>
    public IPdfTypeExtractor CreateExtractor(string pdfDocumentPath, int bufferSize, bool allowAsyncInitialization)
    {
        PdfTextExtractor document = new PdfTextExtractor();
        
        // Any exception from the full load is swallowed and replaced by the lighter preparation
        // step, so callers never see the load failure here.
        try
        {
            document.LoadFromPath(pdfDocumentPath, bufferSize, allowAsyncInitialization);
        }
        catch(Exception)
        {
            // Runs on the same instance that failed to load, so it must cope with whatever partial
            // state the load left behind. An exception thrown here is not caught and reaches the
            // caller.
            document.PrepareTextExtractionFromPath(pdfDocumentPath);
        }
        return document;
    }

    /// <summary>
    /// Creates the extractor for text analysis from PDF document Stream.
    /// </summary>
    /// <param name="pdfDocumentStream">The stream with PDF data.</param>
    /// <param name="bufferSize">The buffer size to use for reads and writes to the underlying stream.</param>
    /// <param name="allowAsyncInitialization">if set to <c>true</c> [allow async initialization].</param>
    /// <returns>Text extractor</returns>
    public IPdfTypeExtractor CreateExtractor(Stream pdfDocumentStream, int bufferSize, bool allowAsyncInitialization)
    {
        PdfTextExtractor document = new PdfTextExtractor();

        try
        {
            // The load may already have read from the stream before failing.
            document.LoadFromStream(pdfDocumentStream, bufferSize, allowAsyncInitialization);
        }
        catch(Exception)
        {
            // Reuses the stream the failed load was reading; its position is not reset here.
            document.PrepareTextExtractionFromStream(pdfDocumentStream);
        }
        return document;
    }

    /// <summary>
    /// Creates the extractor for text analysis from PDF document file.
    /// </summary>
    /// <param name="pdfDocumentPath">Path to the PDF document.</param>
    /// <param name="password">Password for opening an encrypted PDF document.</param>
    /// <param name="bufferSize">The buffer size to use for reads and writes to the underlying stream.</param>
    /// <param name="allowAsyncInitialization">if set to <c>true</c> [allow async initialization].</param>
    /// <returns>Text extractor</returns>
    public IPdfTypeExtractor CreateExtractor(string pdfDocumentPath, string password, int bufferSize, bool allowAsyncInitialization)
    {
        PdfTextExtractor document = new PdfTextExtractor();
        try
        {
            document.LoadFromPathWithPassword(pdfDocumentPath, password, bufferSize, allowAsyncInitialization);
        }
        catch(Exception)
        {
            // Fallback keeps the password but drops the buffer size and async flag, which only the
            // full load uses.
            document.PrepareTextExtractionFromPathWithPassword(pdfDocumentPath, password);
        }
        return document;
    }

    /// <summary>
    /// Creates the extractor for text analysis from PDF document Stream.
    /// </summary>
    /// <param name="pdfDocumentStream">The stream with PDF data.</param>
    /// <param name="password">Password for opening an encrypted PDF document.</param>
    /// <param name="bufferSize">The buffer size to use for reads and writes to the underlying stream.</param>
    /// <param name="allowAsyncInitialization">if set to <c>true</c> [allow async initialization].</param>
    /// <returns>Text extractor</returns>
    public IPdfTypeExtractor CreateExtractor(Stream pdfDocumentStream, string password, int bufferSize, bool allowAsyncInitialization)
    {
        PdfTextExtractor document = new PdfTextExtractor();
        try
        {
            document.LoadFromStreamWithPassword(pdfDocumentStream, password, bufferSize, allowAsyncInitialization);
        }
        catch(Exception)
        {
            // Same fallback as the path overload: the password is kept, the buffer size and async
            // flag are not.
            document.PrepareTextExtractionFromStreamWithPassword(pdfDocumentStream, password);
        }
        return document;
    }
}
