using System.Linq;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents options of the operation that extracts text from PDF file in different formats: raw, pure and plain
    /// </summary>
    public sealed class TextExtractorOptions : PdfExtractorOptions
    {
        /// <summary>
        /// Text formatting mode
        /// </summary>
        public enum TextFormattingMode
        {
            /// <summary>
            /// Extracted text should contain all characters from input document
            /// </summary>
            Pure,
            /// <summary>
            /// Extracted text will keep original text formatting
            /// </summary>
            Raw,
            /// <summary>
            /// Extracted text will keep original text formatting but without excess blank strings
            /// </summary>
            Plain,
        }

        /// <summary>
        /// Fixed at construction with no setter. A different mode needs a new options instance.
        /// </summary>
        private readonly TextFormattingMode _formattingMode;

        /// <summary>
        /// Creates new instance of <see cref="TextExtractorOptions"/> class.
        /// </summary>
        /// <param name="formattingMode">Text formatting mode</param>
        public TextExtractorOptions(TextFormattingMode formattingMode)
        {
            _formattingMode = formattingMode;
        }

        /// <summary>
        /// Creates new instance of <see cref="TextExtractorOptions"/> class.
        /// </summary>
        /// <remarks>
        /// By default, the text is extracted using raw mode.
        /// </remarks>
        public TextExtractorOptions()
        {
            // Set explicitly because the enum's zero value is Pure, not Raw. Relying on the
            // default value would give Pure.
            _formattingMode = TextFormattingMode.Raw;
        }

        /// <summary>
        /// Gets operation name to run
        /// </summary>
        public override string OperationName
        {
            get
            {
                // Constant name for this operation. It does not depend on the formatting mode.
                return "text";
            }
        }

        /// <summary>
        /// Gets text formatting mode
        /// </summary>
        public TextFormattingMode FormattingMode
        {
            get
            {
                return _formattingMode;
            }
        }
    }
}
