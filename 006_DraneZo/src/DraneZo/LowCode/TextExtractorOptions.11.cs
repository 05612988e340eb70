namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents type of options for text extractor plugin.
    /// </summary>
    public sealed class TextExtractorOptions : PdfExtractorOptions
    {
        /// <summary>
        /// Selects how extracted text is processed. The parameterless constructor uses Raw.
        /// </summary>
        public enum TextFormattingMode
        {
            /// <summary>
            /// This text is extracted from PDF page without any changes.
            /// </summary>
            Pure,
            /// <summary>
            /// This text is extracted applying certain heuristic algorithm to decode encoded symbols.
            /// </summary>
            Raw,
            /// <summary>
            /// This text is extracted applying convetren text by inly inserting paragrahp and line
            /// breaks unlike RAW but contains also heuristic.
            /// </summary>
            Plain
        }

        /// <summary>
        /// Set only by the constructors. FormattingMode has no setter, so the mode is fixed after
        /// creation.
        /// </summary>
        private TextFormattingMode formattingMode;

        /// <summary>
        /// Initializes a new instance of the <see cref="TextExtractorOptions"/> class.
        /// </summary>
        public TextExtractorOptions(TextFormattingMode formattingMode)
        {
            this.formattingMode = formattingMode;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextExtractorOptions"/> class.
        /// </summary>
        public TextExtractorOptions()
        {
            // The parameterless form defaults to Raw, not Pure.
            this.formattingMode = TextFormattingMode.Raw;
        }

        /// <inheritdoc />
        public override string OperationName => ResourceStrings.PluginName;
        /// <summary>
        /// Gets the text formatting mode.
        /// </summary>
        public TextFormattingMode FormattingMode
        {
            get => formattingMode;
        }
    }
}
