/*
 * Joins whole-document and per-page text extraction with disposal, redeclaring those members with
 * new, and adds a version string and a flag telling whether fast extraction was used.
 */
using System;

namespace DraneZo.GroupProcessor
{
    public interface IPdfTypeExtractor : IDocumentTextExtractor, IDocumentPageTextExtractor, IDisposable
    {
        new string[] ExtractAllText();
        
        new string ExtractPageText(int pageNumber);
        
        new int PageCount { get; }

        new void Dispose();

        string Version { get; }
        
        bool IsFastExtractionUsed { get; }
    }
}
