namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents the class which sets options for text extraction
    /// </summary>
    public sealed class TextExtractorOptions : PdfExtractorOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TextExtractorOptions"/> class.
        /// </summary>
        public TextExtractorOptions(TextFormattingMode formattingMode)
        {
            _formattingMode = formattingMode;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextExtractorOptions"/> class.
        /// </summary>
        public TextExtractorOptions()
        {
            // Raw is the default here, although the enum's default value is Pure, its first
            // member.
            _formattingMode = TextFormattingMode.Raw;
        }

        /// <summary>
        /// The name of operation, which is currently performs
        /// </summary>
        public override string OperationName => ResourceStrings.ExtractTextOperationName;

        /// <summary>
        /// Gets text extraction mode
        /// </summary>
        public TextFormattingMode FormattingMode => _formattingMode;
        /// <summary>
        /// This is set only in the constructors, so FormattingMode cannot change after
        /// construction. Reordering the enum members changes their underlying values.
        /// </summary>
        private TextFormattingMode _formattingMode;
        /// <summary>
        /// The enum defines text positioning mode
        /// </summary>
        public enum TextFormattingMode
        {
            /// <summary>
            /// Defines the pure (TextFragmentsAbsorber) for extracting text from the document
            /// </summary>
            Pure,
            /// <summary>
            /// Defines the raw (TextAbsorber) for extracting text from the document
            /// </summary>
            Raw,
            /// <summary>
            /// Defines the plain (TextAbsorber) for extracting text from the document
            /// </summary>
            Plain
        }
    }
}
