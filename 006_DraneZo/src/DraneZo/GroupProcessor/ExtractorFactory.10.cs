using DraneZo.GroupProcessor.Creators;

namespace DraneZo.GroupProcessor
{
    /// <summary>
    /// Provides the creator of IPdfTypeExtractor objects.
    /// </summary>
    public static class ExtractorFactory
    {
        /// <summary>
        /// Shared instance of PdfTypeObjectCreator.
        /// PdfTypeObjectCreator - The class is responsible for creating an instance of IPdfTypeExtractor.
        /// </summary>
        public static PdfTypeObjectCreator Pdf = new PdfTypeObjectCreator();
    }
}
