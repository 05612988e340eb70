namespace GalnoRas.Watermark.Options.WordProcessing
{
    /// <summary>
    /// Represents settings that are used to save a WordProcessing document
    /// </summary>
    public sealed class WordProcessingSaveOptions : SaveOptions
    {
        /// <summary>
        /// Gets default options
        /// </summary>
        public static WordProcessingSaveOptions Default
        {
            // Builds a new instance on every call, so callers never share one object.
            get { return new WordProcessingSaveOptions(); }
        }
    }
}
