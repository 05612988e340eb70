using DraneZo.GroupProcessor.Creators;

namespace DraneZo.GroupProcessor
{
    /// <summary>
    /// Represents a factory to create extractor objects
    /// </summary>
    public static class ExtractorFactory
    {
        /// <summary>
        /// One instance is shared by all callers. PdfTypeObjectCreator has no fields of its own.
        /// </summary>
        public static PdfTypeObjectCreator Pdf = new PdfTypeObjectCreator();
    }
}
