namespace DraneZo.Text
{
    /// <summary>
    /// Contains properties and methods for setting.
    /// </summary>
    public sealed class TextExtractionOptions : TextOptions
    {
        private double scaleFactor;

        /// <summary>
        /// Controls how text layout is interpreted during extraction.
        /// </summary>
        public enum TextFormattingMode
        {
            Pure,
            Raw,
            Flatten,
            MemorySaving
        }

        private TextFormattingMode _textFormattingMode;

        /// <summary>
        /// Initializes a new instance of the <see cref="TextExtractionOptions"/> class.
        /// </summary>
        /// <param name="formattingMode">Sets text formatting mode.</param>
        public TextExtractionOptions(TextFormattingMode formattingMode)
        {
            this._textFormattingMode = formattingMode;
            // Set explicitly because a double field would otherwise start at 0; 1.0 is the neutral
            // scale.
            this.scaleFactor = 1.0;
        }


        /// <summary>
        /// Gets or sets the text formatting mode.
        /// </summary>
        public TextFormattingMode FormattingMode
        {
            get { return this._textFormattingMode; }
            set { this._textFormattingMode = value; }
        }


        /// <summary>
        /// Gets or sets the scale factor.
        /// </summary>
        /// <value>
        /// The scale factor.
        /// </value>
        public double ScaleFactor
        {
            get { return this.scaleFactor; }
            // Only negative values fall back to 1.0, so -2 becomes 1.0, while 0 and positive
            // values are stored as given.
            set { this.scaleFactor = value < 0.0 ? 1.0 : value; }
        }
    }
}
