using DraneZo.GroupProcessor.Creators;

namespace DraneZo.GroupProcessor
{
    /// <summary>
    /// A static container for extractors.
    /// </summary>
    public static class ExtractorFactory
    {
        /// <summary>
        /// One shared creator. The field is writable, so callers can replace it.
        /// </summary>
        public static PdfTypeObjectCreator Pdf = new PdfTypeObjectCreator();
    }
}
