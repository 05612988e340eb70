namespace GalnoRas.Watermark.Options.Pdf
{
    /// <summary>
    /// Represents settings that are used to save a PDF document
    /// </summary>
    public sealed class PdfSaveOptions : SaveOptions
    {
        /// <summary>
        /// Gets default options
        /// </summary>
        public static PdfSaveOptions Default
        {
            // Builds a new instance on every call, so callers never share one object.
            get { return new PdfSaveOptions(); }
        }
    }
}
