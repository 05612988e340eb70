/*
 * Options for text extraction under the operation name "ExtractText", carrying a formatting mode
 * that defaults to Raw.
 */
namespace DraneZo.LowCode
{
    public sealed class TextExtractorOptions : PdfExtractorOptions
    {
        private TextFormattingMode _formattingMode;
        public TextExtractorOptions(TextFormattingMode formattingMode)
        {
            _formattingMode = formattingMode;
        }

        public TextExtractorOptions()
        {
            _formattingMode = TextFormattingMode.Raw;
        }

        public override string OperationName
        {
            get { return "ExtractText"; }
        }

        /// <summary>
        /// Set only by the constructor and has no setter, so the mode cannot change after
        /// construction.
        /// </summary>
        public TextFormattingMode FormattingMode
        {
            get { return _formattingMode; }
        }

        public enum TextFormattingMode
        {
            Pure,
            Raw,
            Plain
        }
    }
}
