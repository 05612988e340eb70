namespace GalnoRas.Watermark.Options.Presentation
{
    /// <summary>
    /// Represents settings that are used to load a Presentation document
    /// </summary>
    public sealed class PresentationLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets default options
        /// </summary>
        public static PresentationLoadOptions Default
        {
            // Builds a new instance on every call, so callers never share one object.
            get { return new PresentationLoadOptions(); }
        }
    }
}
