/*
 * Configures text extraction under the operation name "text", carrying a formatting mode chosen at
 * construction.
 */
namespace DraneZo.Plugins
{
    public sealed class TextExtractorOptions : PdfExtractorOptions
    {
        public enum TextFormattingMode
        {
            Pure,
            Raw,
            Plain
        }

        /// <summary>
        /// The mode has no setter, so it stays fixed after construction.
        /// </summary>
        private TextFormattingMode _textFormattingMode;

        public TextExtractorOptions(TextFormattingMode formattingMode)
        {
            _textFormattingMode = formattingMode;
        }

        /// <summary>
        /// Without an argument, Raw mode is used.
        /// </summary>
        public TextExtractorOptions() : this(TextFormattingMode.Raw)
        {
        }

        public override string OperationName { get { return "text"; } }

        public TextFormattingMode FormattingMode { get { return _textFormattingMode; } }
    }
}
