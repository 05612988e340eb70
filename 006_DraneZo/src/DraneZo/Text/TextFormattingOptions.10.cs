namespace DraneZo.Text
{
    /// <summary>
    /// Text Formatting options allows managing text formatting in output document.
    /// </summary>
    public sealed class TextFormattingOptions : TextOptions
    {
        /// <summary>
        ///  The WordWrapMode describes the strategy of wrapping text by words.
        ///  </summary>
        public enum WordWrapMode
        {
            /// <summary>
            ///  In this case text don't wrap.
            ///  </summary>
            NoWrap,
            /// <summary>
            ///  Text wraps with discretionary hyphen.
            ///  </summary>
            DiscretionaryHyphenation,
            /// <summary>
            ///  It is the default word-wrapping algorithm. Text wraps considering word boundaries.
            ///  </summary>
            ByWords,
            /// <summary>
            ///  The word-wrapping algorithm is undefined.
            ///  </summary>
            Undefined
        }

        /// <summary>
        /// LineSpacingMode describes the strategy for placing lines.
        /// </summary>
        public enum LineSpacingMode
        {
            /// <summary>
            /// In this strategy LineSpacing changes linear with percentage from fontsize. It is the Default strategy.
            /// </summary>
            FontSize,
            /// <summary>
            /// Strategy in which lines placed depending on the size of the largest character in line.
            /// </summary>
            FullSize
        }

        private WordWrapMode _wrapMode;

        private LineSpacingMode _lineSpacingMode;

        private float _subsequentLinesIndent;

        private float _firstLineIndent;

        /// <summary>
        /// This is the dirty flag that IsDirty reports. The WrapMode, LineSpacing and both indent
        /// setters raise it. The constructors and HyphenSymbol never touch it.
        /// </summary>
        private bool _defined;

        private string _hyphenSymbol;

        /// <summary>
        ///  Class constructor where you can define word wrapping mode.
        /// </summary>
        /// <param name="wrapMode">WordWrapMode strategy for text wrapping</param>
        public TextFormattingOptions(WordWrapMode wrapMode)
        {
            // The hyphen symbol starts as an empty string rather than null. The setter stores
            // whatever it receives, null included.
            this._hyphenSymbol = string.Empty;
            this._wrapMode = wrapMode;
        }

        /// <summary>
        ///  Class constructor with default wrap mode.
        /// </summary>
        public TextFormattingOptions()
        {
            this._hyphenSymbol = string.Empty;
            // The wrap mode is assigned to the field, not through the property, so a new instance
            // starts as Undefined and not dirty.
            this._wrapMode = WordWrapMode.Undefined;
        }

        internal bool IsDirty()
        {
            return this._defined;
        }

        internal void SetDirty(bool value)
        {
            this._defined = value;
        }

        /// <summary>
        /// The clone copies wrap mode, line spacing and both indents. It always reports dirty, even
        /// when the source does not, because the copy goes through the public setters.
        /// </summary>
        internal TextFormattingOptions Clone()
        {
            // The constructor assigns the field directly, so the wrap mode by itself would not
            // mark the clone dirty.
            TextFormattingOptions clone = new TextFormattingOptions(WrapMode);
            clone.LineSpacing = LineSpacing;
            clone.SubsequentLinesIndent = SubsequentLinesIndent;
            clone.FirstLineIndent = FirstLineIndent;
            return clone;
        }

        /// <summary>
        /// Gets or sets word wrapping algorithm
        /// </summary>
        public WordWrapMode WrapMode
        {
            get { return this._wrapMode; }
            // Every assignment marks the options dirty, even when the value is unchanged.
            set { this._wrapMode = value; SetDirty(true); }
        }

        /// <summary>
        /// Gets or sets the line spacing strategy
        /// </summary>
        public LineSpacingMode LineSpacing
        {
            get { return this._lineSpacingMode; }
            set { this._lineSpacingMode = value; SetDirty(true); }
        }

        public string HyphenSymbol
        {
            get
            {
                return this._hyphenSymbol;
            }

            set
            {
                this._hyphenSymbol = value;
            }
        }

        /// <summary>
        /// Gets or sets subsequent lines indent
        /// </summary>
        public float SubsequentLinesIndent
        {
            get { return this._subsequentLinesIndent; }
            set { this._subsequentLinesIndent = value; SetDirty(true); }
        }

        /// <summary>
        /// Gets or sets first line indent
        /// </summary>
        public float FirstLineIndent
        {
            get { return this._firstLineIndent; }
            set { this._firstLineIndent = value; SetDirty(true); }
        }
    }
}
