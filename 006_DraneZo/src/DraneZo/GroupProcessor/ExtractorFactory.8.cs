using DraneZo.GroupProcessor.Creators;

namespace DraneZo.GroupProcessor
{
    /// <summary>
    /// Static class contains extractors for easy extracting elements from existing PDF-documents
    /// </summary>
    public static class ExtractorFactory
    {
        /// <summary>
        /// Creator of extractors for different PDF-document representations
        /// </summary>
        public static PdfTypeObjectCreator Pdf = new PdfTypeObjectCreator();
    }
}
