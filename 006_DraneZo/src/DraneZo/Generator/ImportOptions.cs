namespace DraneZo.Generator
{
    /// <summary>
    /// Options for importing the document.
    /// </summary>
    public class ImportOptions
    {
        /// <summary>
        /// Base path for importing external resources.
        /// </summary>
        public string BasePath = string.Empty;

        /// <summary>
        /// Document type.
        /// </summary>
        public MediaType DocumentType = MediaType.Html;
    }
}
