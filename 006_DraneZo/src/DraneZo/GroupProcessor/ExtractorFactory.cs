using DraneZo.GroupProcessor.Creators;

namespace DraneZo.GroupProcessor;

/// <summary>
/// Shared entry point for creating extractors.
/// </summary>
public static class ExtractorFactory
{
    /// <summary>
    /// Gets an object that allows to create PDF type extractor.
    /// </summary>
    public static PdfTypeObjectCreator Pdf = new PdfTypeObjectCreator();
}
