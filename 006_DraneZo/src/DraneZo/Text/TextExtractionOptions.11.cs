namespace DraneZo.Text
{
    /// <summary>
    /// Class which sets TextExtractionMode and other text extraction options 
    /// </summary>
    public sealed class TextExtractionOptions : TextOptions
    {
        /// <summary>
        /// Text extraction mode
        /// </summary>
        private TextFormattingMode _formattingMode;
        /// <summary>
        /// Scaling factor for visual string comparison
        /// </summary>
        private double _scaleFactor;

        // initialized with default values
        public TextExtractionOptions(TextFormattingMode formattingMode)
        {
            _formattingMode = formattingMode;
            // Starts at 1.0, the same value a negative ScaleFactor falls back to.
            _scaleFactor = 1.0;
        }
        public TextFormattingMode FormattingMode
        {
            get => _formattingMode;
            // No check is made, so any value, even one outside the named members, is stored.
            set => _formattingMode = value;
        }
        public double ScaleFactor
        {
            get => _scaleFactor;
            // Only negative values fall back to 1.0; zero and NaN fail the check and are stored as
            // given.
            set => _scaleFactor = value < 0 ? 1.0 : value;
        }

        public enum TextFormattingMode
        {
            /// <summary>   Interprets information with the idea, 
            ///             that the text flow is consistent with reading order.  </summary>
            Pure,
            /// <summary>   Builds page based on TextFragment structures. Makes no rearrangement of
            ///             information. Output can be rough. </summary>
            Raw,
            /// <summary>   Builds page based on TextFragment structures. </summary>
            Flatten,
            /// <summary>   Text extraction mode aimed at lower memory consumption. </summary>
            MemorySaving
        }


    }
}
