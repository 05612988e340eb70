namespace DraneZo.Text
{
    /// <summary>
    /// A class that grants a set of text manipulation options.
    /// This class also has an <b>Undefined</b> WordWrapMode, which is used by default.
    /// </summary>
    public sealed class TextFormattingOptions : TextOptions
    {
        /// <summary>
        /// Text-wrapping mode. (Option name says for itself)
        /// </summary>
        WordWrapMode _wrapMode;
        /// <summary>
        /// Line Spacing.
        /// </summary>
        LineSpacingMode _lineSpacing;

        /// <summary>
        /// Indent of lines after the first
        /// </summary>
        float _subsequentLinesIndent;
        /// <summary>
        /// Indent of the first line
        /// </summary>
        float _firstLineIndent;

        /// <summary>
        /// Flag that one of fields have been overwritten
        /// </summary>
        bool _isDefined;

        string _hyphenSymbol;

        public TextFormattingOptions(WordWrapMode wrapMode)
        {
            // Goes through the property, whose setter never sets the modified flag.
            HyphenSymbol = string.Empty;
            // Assigned to the field, not through WrapMode, so a mode given here leaves the options
            // unmodified.
            _wrapMode = wrapMode;
        }
        public TextFormattingOptions()
        {
            HyphenSymbol = string.Empty;
            _wrapMode = WordWrapMode.Undefined;
        }

        /// <summary>
        /// True once a setter of WrapMode, LineSpacing or either indent has run, even with an
        /// unchanged value; stays true until SetModified(false).
        /// </summary>
        internal bool IsModified()
        {
            return _isDefined;
        }
        internal void SetModified(bool value)
        {
            _isDefined = value;
        }
        internal TextFormattingOptions Clone()
        {
            // HyphenSymbol is not copied, so the clone keeps the empty string. The setters below
            // mark the clone modified whatever the source's flag.
            TextFormattingOptions clone = new TextFormattingOptions(this.WrapMode);
            clone.LineSpacing = this.LineSpacing;
            clone.SubsequentLinesIndent = this.SubsequentLinesIndent;
            clone.FirstLineIndent = this.FirstLineIndent;
            return clone;
        }

        public WordWrapMode WrapMode
        {
            get => _wrapMode;
            set { _wrapMode = value; SetModified(true); }
        }
        /// <summary>
        /// Starts as FontSize, the enum's default value, since no constructor sets it.
        /// </summary>
        public LineSpacingMode LineSpacing
        {
            get => _lineSpacing;
            set { _lineSpacing = value; SetModified(true); }
        }
        public string HyphenSymbol
        {
            get => _hyphenSymbol;
            // Unlike the other setters, this does not mark the options modified; null is stored as
            // given.
            set => _hyphenSymbol = value;
        }
        public float SubsequentLinesIndent
        {
            get => _subsequentLinesIndent;
            set { _subsequentLinesIndent = value; SetModified(true); }
        }
        public float FirstLineIndent
        {
            get => _firstLineIndent;
            set { _firstLineIndent = value; SetModified(true); }
        }


        /// <summary>
        /// Modes of line spacing
        /// </summary>
        public enum LineSpacingMode
        {
            /// <summary> Sets a default value of spacing 
            ///             according to the size of the font. </summary>
            FontSize,
            /// <summary> This mode will use a full ascent value from the font metrics. </summary>
            FullSize
        }
        /// <summary>
        /// Modes of text wrapping
        /// </summary>
        public enum WordWrapMode
        {
            /// <summary> This mode doesn't perform wrapping at all. </summary>
            NoWrap,

            /// <summary> This mode does wrap text. But if there is a long word, 
            ///             it'll shift from one line to another, putting hyphen in the end. </summary>
            DiscretionaryHyphenation,

            /// <summary> This mode will wrap text and set long words in their own lines.</summary>
            ByWords,
            /// <summary> This mode is used by default. It doesn't initialize any wrapping operation. </summary>
            Undefined
        }
    }
}
