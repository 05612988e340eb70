namespace DraneZo.Text
{
    /// <summary>
    /// Contains common text formatting options which have effect on <see cref="Page.ExtractText()"/> method results.
    /// </summary>
    /// <example>
    /// <code>
    /// //Create instance of text extraction options, specify pure text mode
    /// TextExtractionOptions options =
    ///     new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure);
    /// //Split text to words
    /// options.IsExtraSpaceInsertionMode = true;
    /// //Extract text from the first page of the document
    /// string text = document.Pages[1].ExtractText(options);
    /// </code>
    /// </example>
    public sealed class TextExtractionOptions : TextOptions
    {
        private TextFormattingMode _formattingMode;

        /// <summary>
        /// Stays 1.0 unless set.
        /// </summary>
        private double _scaleFactor = 1.0D;

        /// <summary>
        /// Constructor for TextExtractionOptions object.
        /// </summary>
        /// <param name="formattingMode">Mode of text formatting.</param>
        public TextExtractionOptions(TextFormattingMode formattingMode)
        {
            // TextAbsorber handles Raw and MemorySaving the same way when extracting, but
            // MemorySaving also makes Visit(Page) skip hidden text.
            this._formattingMode = formattingMode;
        }

        /// <summary>
        /// Gets or sets mode of text formatting.
        /// </summary>
        public TextFormattingMode FormattingMode
        {
            get
            {
                return this._formattingMode;
            }
            set
            {
                _formattingMode = value;
            }
        }

        /// <summary>
        /// Gets or sets the scale factor
        /// </summary>
        public double ScaleFactor
        {
            get
            {
                return _scaleFactor;
            }
            set
            {
                // Negative values fall back to 1.0, while zero and positive values are kept, so -2
                // gives 1.0 and 0 stays 0.
                _scaleFactor = value < 0 ? 1.0D : value;
            }
        }

        /// <summary>
        /// Describes type of text formatting.
        /// </summary>
        public enum TextFormattingMode
        {
            /// <summary> <see cref="Pure"/> </summary>
            Pure = 0,
            /// <summary> <see cref="Raw"/> </summary>
            Raw = 1,
            /// <summary> <see cref="Flatten"/> </summary>
            Flatten = 2,
            /// <summary> <see cref="MemorySaving"/> </summary>
            MemorySaving = 3
        }    
    }
}
