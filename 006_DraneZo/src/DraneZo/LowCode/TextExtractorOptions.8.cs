namespace DraneZo.LowCode
{
    /// <summary>
    /// Settings class for TextExtractor
    /// </summary>
    public sealed class TextExtractorOptions : PdfExtractorOptions
    {
        /// <summary>
        /// The mode is fixed at construction and cannot be changed afterwards.
        /// </summary>
        private readonly TextFormattingMode _formattingMode;
        
        /// <summary>
        /// Constructor for TextExtractorOptions class.
        /// Default formatting mode is Raw.
        /// </summary>
        /// <param name="formattingMode"></param>
        public TextExtractorOptions(TextFormattingMode formattingMode)
        {
            // The mode is stored as given.
            _formattingMode = formattingMode;
        }

        /// <summary>
        /// Constructor for TextExtractorOptions class 
        /// </summary>
        public TextExtractorOptions()
        {
            // Without an argument, the mode is Raw.
            _formattingMode = TextFormattingMode.Raw;
        }

        ///<inheritdoc/>
        public override string OperationName => "TextExtractor";

        /// <summary>
        /// Get Text formatting mode for extracting text. 
        /// </summary>
        public TextFormattingMode FormattingMode => _formattingMode;

        /// <summary>
        /// Text formatting mode. 
        /// </summary>
        public enum TextFormattingMode
        {
            /// <summary>
            /// Text will be extracted with as much formatting as possible. 
            /// </summary>
            Pure,

            /// <summary>
            /// Text will be extracted in the most native manner. 
            /// </summary>
            Raw,

            /// <summary>
            /// Text will be extracted without formatting. 
            /// </summary>
            Plain
        }
    }
}
