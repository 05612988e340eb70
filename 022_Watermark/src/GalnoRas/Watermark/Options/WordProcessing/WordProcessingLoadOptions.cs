namespace GalnoRas.Watermark.Options.WordProcessing
{
    /// <summary>
    /// Represents settings that are used to load a WordProcessing document
    /// </summary>
    public sealed class WordProcessingLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets default options
        /// </summary>
        public static WordProcessingLoadOptions Default
        {
            // Builds a new instance on every call, so callers never share one object.
            get { return new WordProcessingLoadOptions(); }
        }
    }
}
