namespace DraneZo.Plugins
{
    /// <summary>
    /// An options of <see cref="TextExtractor"/> plug-in.
    /// </summary>
    public sealed class TextExtractorOptions : PdfExtractorOptions
    {
        /// <summary>
        /// Fixed at construction, since there is no setter.
        /// </summary>
        private readonly TextFormattingMode formattingMode;

        /// <summary>
        /// Initializes a new instance of the <see cref="TextExtractorOptions"/> class with specified formatting mode.
        /// </summary>
        /// <param name="formattingMode">Text formatting mode.</param>
        public TextExtractorOptions(TextFormattingMode formattingMode)
        {
            this.formattingMode = formattingMode;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextExtractorOptions"/> class with default formatting mode.
        /// </summary>
        public TextExtractorOptions()
        {
            // Raw is the default, keeping the original sequence of symbols rather than their page
            // positions.
            this.formattingMode = TextFormattingMode.Raw;
        }

        /// <summary>
        /// Gets a names of operations supported by this plug-in.
        /// </summary>
        public override string OperationName => "text";

        /// <summary>
        /// Gets <see cref="TextFormattingMode"/>.
        /// </summary>
        public TextFormattingMode FormattingMode => this.formattingMode;

        /// <summary>
        /// Define the modes of text formatting.
        /// </summary>
        public enum TextFormattingMode
        {
            /// <summary>
            /// Formatted text that conforms the positioning of all page symbols
            /// </summary>
            Pure,

            /// <summary>
            /// Formatted text that preserves the original sequence of symbols
            /// </summary>
            Raw,

            /// <summary>
            /// Unformatted text
            /// </summary>
            Plain
        }
    }
}
