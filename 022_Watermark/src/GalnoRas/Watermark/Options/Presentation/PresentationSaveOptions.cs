namespace GalnoRas.Watermark.Options.Presentation
{
    /// <summary>
    /// Represents settings that are used to save a Presentation document
    /// </summary>
    public sealed class PresentationSaveOptions : SaveOptions
    {
        /// <summary>
        /// Gets default options
        /// </summary>
        public static PresentationSaveOptions Default
        {
            // Builds a new instance on every call, so callers never share one object.
            get { return new PresentationSaveOptions(); }
        }
    }
}
