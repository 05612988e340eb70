namespace GalnoRas.Editor.Options
{
    /// <summary>
    /// Specifies options which are used to manage saving of XPS files
    /// </summary>
    public sealed class XpsSaveOptions : ISaveOptions
    {
        /// <summary>
        /// Reached only through the internal Get/Set pair, so callers outside the assembly cannot
        /// choose font embedding.
        /// </summary>
        private FontEmbeddingOptions _fontEmbeddingOptions;
        private bool _optimizeMemoryUsage;

        /// <summary>
        /// Starts with NotEmbed (the zero value) and with memory optimisation off.
        /// </summary>
        public XpsSaveOptions()
        {

        }

        /// <summary>
        /// Plain accessor; returns NotEmbed until SetFontEmbedding is called.
        /// </summary>
        internal FontEmbeddingOptions GetFontEmbedding()
        {
            return _fontEmbeddingOptions;
        }

        internal void SetFontEmbedding(FontEmbeddingOptions fontEmbeddingOptions)
        {
            _fontEmbeddingOptions = fontEmbeddingOptions;
        }

        /// <summary>
        /// Gets or sets Memory Optimization when saving. 
        /// True - the memory will be optimized by using temporary files when creating new Xps document. 
        /// False - the entire document will be stored in memory
        /// </summary>
        public bool OptimizeMemoryUsage
        {
            get { return _optimizeMemoryUsage; }
            set { _optimizeMemoryUsage = value; }
        }
    }
}
