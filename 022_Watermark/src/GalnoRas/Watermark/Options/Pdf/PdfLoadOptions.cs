namespace GalnoRas.Watermark.Options.Pdf
{
    /// <summary>
    /// Represents settings that are used to load a PDF document
    /// </summary>
    public sealed class PdfLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets default options
        /// </summary>
        public static PdfLoadOptions Default
        {
            // Builds a new instance on every call, so callers never share one object.
            get { return new PdfLoadOptions(); }
        }
    }
}
