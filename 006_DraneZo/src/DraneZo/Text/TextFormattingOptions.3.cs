namespace DraneZo.Text
{
    /// <summary>
    /// Contains properties and methods for setting.
    /// </summary>
    public sealed class TextFormattingOptions : TextOptions
    {
        /// <summary>
        /// Values describing how the engine should do line spacing.
        /// </summary>
        public enum LineSpacingMode
        {
            
            FontSize = 0,
            FullSize = 1
        }

        /// <summary>
        /// Values describing how text is wrapped if it cannot fit in one line.
        /// </summary>
        public enum WordWrapMode
        {
            NoWrap = 0,
            DiscretionaryHyphenation = 1,
            ByWords = 2,
            Undefined = 3,
        }

        private WordWrapMode _wrapMode;
        private LineSpacingMode _lineSpacingMode;
        private float _subsequentLinesIndent;
        private float _firstLineIndent;
        private bool _optionsChanged;
        private string _hyphenSymbol;

        /// <summary>
        /// Creates new instance
        /// </summary>
        /// <param name="wrapMode">See <see cref="WordWrapMode"/> </param>
        public TextFormattingOptions(WordWrapMode wrapMode)
        {
            HyphenSymbol = string.Empty;
            // Assigning the field rather than WrapMode keeps a new instance unmodified.
            _wrapMode = wrapMode;
        }
        
        public TextFormattingOptions()
        {
            HyphenSymbol = string.Empty;
            // The parameterless form starts with Undefined wrapping and, like the other
            // constructor, leaves the modified flag false.
            _wrapMode = WordWrapMode.Undefined;
        }
        
        /// <summary>
        /// Gets the flag indicating whether formatting option properties were changed.
        /// </summary>
        /// <returns><c>true</c> if options were changed; otherwise <c>false</c>.</returns>
        internal bool IsModified()
        {
            return _optionsChanged;
        }

        /// <summary>
        /// Sets the flag indicating whether formatting option properties were changed.
        /// </summary>
        internal void SetModified(bool value)
        {
            _optionsChanged = value;
        }

        /// <summary>
        /// Copies the current instance.
        /// </summary>
        internal TextFormattingOptions Clone()
        {
            // The initializer goes through the property setters, so the copy always reports
            // IsModified() as true.
            TextFormattingOptions options = new TextFormattingOptions(WrapMode)
            {
                LineSpacing = LineSpacing,
                SubsequentLinesIndent = SubsequentLinesIndent,
                FirstLineIndent = FirstLineIndent
            };
            return options;
        }

        /// <summary>
        /// Every setter here marks the options modified even when the value is unchanged; only
        /// SetModified(false) clears the flag.
        /// </summary>
        public WordWrapMode WrapMode { get { return _wrapMode; }
            set { _wrapMode = value; SetModified(true); } }
        public LineSpacingMode LineSpacing { get { return _lineSpacingMode; }
            set { _lineSpacingMode = value; SetModified(true); } }
        /// <summary>
        /// Unlike the other properties, changing the hyphen symbol does not mark the options
        /// modified.
        /// </summary>
        public string HyphenSymbol { get { return _hyphenSymbol; } set { _hyphenSymbol = value; } }
        public float SubsequentLinesIndent { get { return _subsequentLinesIndent; }
            set { _subsequentLinesIndent = value; SetModified(true); } }
        public float FirstLineIndent { get { return _firstLineIndent; }
            set { _firstLineIndent = value; SetModified(true); } }
    }
}
