namespace DraneZo.Plugins
{
    /// <summary>
    /// Options for Text Extraction.
    /// </summary>
    public sealed class TextExtractorOptions : PdfExtractorOptions
    {
        /// <summary>
        /// Chooses how extracted characters are laid out; the parameterless constructor picks Raw.
        /// </summary>
        public enum TextFormattingMode
        {
            /// <summary>
            /// Positions all characters based on their individual positioning and formatting properties (which can result in some overlapping letters and erroneous spaces).
            /// </summary>
            Pure,

            /// <summary>
            /// Based on Pure, but removes erroneous whitespace.
            /// </summary>
            Raw,

            /// <summary>
            /// Positions each character on a separate line (so two characters will not overlap).
            /// </summary>
            Plain
        }

        /// <summary>
        /// Fixed at construction, as there is no setter.
        /// </summary>
        private TextFormattingMode _formattingMode;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="formattingMode">Text Formattting Mode.</param>
        public TextExtractorOptions(TextFormattingMode formattingMode)
        {
            _formattingMode = formattingMode;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public TextExtractorOptions()
        {
            // Raw is the default: it keeps Pure's positioning but removes the erroneous
            // whitespace.
            _formattingMode = TextFormattingMode.Raw;
        }

        /// <summary>
        /// Returns opertation name.
        /// </summary>
        public override string OperationName { get { return "ExtractText"; } }

        /// <summary>
        /// Text Extraction formatting mode.
        /// </summary>
        public TextFormattingMode FormattingMode { get { return _formattingMode; } }
    }
}
