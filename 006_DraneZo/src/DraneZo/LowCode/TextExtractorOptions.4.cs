namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents Text Extractor
    /// </summary>
    public sealed class TextExtractorOptions : PdfExtractorOptions
    {
        private readonly TextFormattingMode _mode;

        public TextExtractorOptions(TextFormattingMode formattingMode)
        {
            _mode = formattingMode;
        }

        /// <summary>
        /// The parameterless default is Raw, not Pure, although Pure is the enum's zero value.
        /// </summary>
        public TextExtractorOptions()
        {
            _mode = TextFormattingMode.Raw;
        }

        /// <summary>
        /// Fixed name, identical for every formatting mode.
        /// </summary>
        public override string OperationName => "TextExtractor";

        public TextFormattingMode FormattingMode => _mode;

        /// <summary>
        /// Represents Text Formatting Mode
        /// </summary>
        public enum TextFormattingMode
        {
            /// <summary>
            /// Preserve original rendering appearance of text content using original white spaces
            /// </summary>
            Pure = 0,

            /// <summary>
            /// Preserve original rendering appearance of text content using white space insertion
            /// </summary>
            Raw = 1,

            /// <summary>
            /// Provide HTML-like white space text organization
            /// </summary>
            Plain = 2
        }
    }
}
