namespace DraneZo.LowCode
{
    /// <summary>
    /// Text extractor plugin operation options
    /// </summary>
    public sealed class TextExtractorOptions: PdfExtractorOptions
    {
        /// <summary>
        /// Set only by the constructors, so the mode cannot change after the options are created.
        /// </summary>
        private TextFormattingMode _formattingMode;

        /// <summary>
        /// Constructor with the specified extraction mode
        /// </summary>
        public TextExtractorOptions(TextFormattingMode formattingMode)
        {
            // Any enum value is accepted as given; it is not checked here.
            _formattingMode = formattingMode;
        }
        
        
        /// <summary>
        /// Default constructor. The extraction mode is RAW 
        /// </summary>
        public TextExtractorOptions()
        {
            // Raw separates lines with LineFeed only, while Pure and Plain use CRLF. This default
            // matches the remarks on FormattingMode.
            _formattingMode = TextFormattingMode.Raw;
        }

        /// <summary>
        /// The name of operation
        /// </summary>
        public override string OperationName => PluginResources.TextExtractor;

        /// <summary>
        /// Mode of extraction
        /// </summary>
        /// <remarks>Default value: <see cref="TextFormattingMode.Raw"/></remarks>
        public TextFormattingMode FormattingMode => _formattingMode;

        /// <summary>
        /// Mode of text extracting
        /// </summary>
        public enum TextFormattingMode
        { 
            /// <summary>
            /// <para>Lines are separated with <i>CRLF</i> character sequences.</para>
            /// <para>The output text contains additional characters.</para>
            /// </summary>
            Pure,
            /// <summary>
            /// <para>Lines are separated with <i>LineFeed</i> characters.</para>
            /// <para>The output text contains additional characters.</para>
            /// </summary>
            Raw,
            /// <summary>
            /// <para>Lines are separated with <i>CRLF</i> character sequences.</para>
            /// <para>The output text doesn't contain additional characters.</para>
            /// </summary>
            Plain
        }
    }
}
