namespace DraneZo.Text
{
    /// <summary>
    /// Represents text options of text fragment, such as default space width, paragraph text alignment, etc.
    /// </summary>
    public sealed class TextFormattingOptions : TextOptions
    {
        /// <summary>
        /// Line spacing mode.
        /// </summary>
        public enum LineSpacingMode
        {
            /// <summary>
            /// Text font size.
            /// </summary>
            FontSize,
            /// <summary>
            /// Font size, plus 20% of the font size.
            /// </summary>
            FullSize
        }

        /// <summary>
        /// Mode for wrapping words.
        /// </summary>
        public enum WordWrapMode
        {
            /// <summary>
            /// Do not wrap text.
            /// </summary>
            NoWrap,
            /// <summary>
            /// Wrap text in any suitable place using <see cref="TextFormattingOptions.HyphenSymbol"/>.
            /// </summary>
            DiscretionaryHyphenation,
            /// <summary>
            /// Wrap text by words - use space character as word delimiter.
            /// </summary>
            ByWords,
            /// <summary>
            /// Wrap value is undefined.
            /// </summary>
            Undefined
        }

        private WordWrapMode _wrapMode;
        /// <summary>
        /// Defaults to FontSize, the enum's zero value, when never set.
        /// </summary>
        private LineSpacingMode _lineSpacing;
        private float _subsequentLinesIndent;
        private float _firstLineIndent;
        /// <summary>
        /// Set by every property setter except HyphenSymbol. It is cleared only through
        /// SetModified.
        /// </summary>
        private bool _isModified;
        private string _hyphenSymbol;

        /// <summary>
        /// Initializes new instance.
        /// </summary>
        /// <param name="wrapMode">Mode for wrapping words.</param>
        public TextFormattingOptions(WordWrapMode wrapMode)
        {
            // HyphenSymbol's setter does not mark the instance as modified, so a new instance
            // starts unmodified.
            HyphenSymbol = string.Empty;
            // Assigned to the field rather than the property, so the wrap mode given at
            // construction does not count as a change.
            _wrapMode = wrapMode;
        }

        /// <summary>
        /// Initializes new instance.
        /// </summary>
        public TextFormattingOptions()
        {
            HyphenSymbol = string.Empty;
            // With no mode given, wrapping stays Undefined until WrapMode is set.
            _wrapMode = WordWrapMode.Undefined;
        }

        internal bool IsModified() => _isModified;
        internal void SetModified(bool val) => _isModified = val;

        internal TextFormattingOptions Clone()
        {
            // The clone always reports IsModified as true, because the three copied values are
            // assigned through setters that mark the instance as modified.
            var t = new TextFormattingOptions(WrapMode)
            {
                LineSpacing = LineSpacing,
                SubsequentLinesIndent = SubsequentLinesIndent,
                FirstLineIndent = FirstLineIndent
            };
            return t;
        }

        /// <summary>
        /// Gets the mode for wrapping words.
        /// </summary>
        public WordWrapMode WrapMode { get => _wrapMode; set { _wrapMode = value; SetModified(true); } }

        /// <summary>
        /// Specifies what additional space width is needed between lines.
        /// </summary>
        public LineSpacingMode LineSpacing { get => _lineSpacing; set { _lineSpacing = value; SetModified(true); } }

        /// <summary>
        /// Gets or sets the hyphenation symbol to be used if the text cannot be split.
        /// </summary>
        public string HyphenSymbol { get => _hyphenSymbol; set => _hyphenSymbol = value; }

        /// <summary>
        /// Gets or sets an indent value for second and subsequent lines.
        /// </summary>
        public float SubsequentLinesIndent { get => _subsequentLinesIndent; set { _subsequentLinesIndent = value; SetModified(true); } }

        /// <summary>
        /// Gets or sets an indent value for the first line of the TextFragment.
        /// </summary>
        public float FirstLineIndent { get => _firstLineIndent; set { _firstLineIndent = value; SetModified(true); } }
    }
}
