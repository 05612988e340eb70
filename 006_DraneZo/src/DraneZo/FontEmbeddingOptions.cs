namespace DraneZo
{
    /// <summary>
    /// Options for embedding fonts.
    /// </summary>
    public class FontEmbeddingOptions
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public FontEmbeddingOptions()
        {
            // Substitution stays off unless the caller enables it.
            UseDefaultSubstitution = false;
        }

        /// <summary>
        /// Use default substitution if font could be supported incompletely
        /// or font cannot be supported.
        /// </summary>
        public bool UseDefaultSubstitution { get; set; }
    }
}
