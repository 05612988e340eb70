namespace DraneZo.Text
{
    /// <summary>
    /// Class for text options.
    /// </summary>
    public sealed class TextFormattingOptions : TextOptions
    {
        /// <summary>
        /// Enumerator IWordWrapMode contains algorithms for word wrapping in the DraneZo.Text.TextOptions.
        /// </summary>
        public enum WordWrapMode
        {
            /// <summary>
            /// Text string will be placed on single line.
            /// </summary>
            NoWrap,

            /// <summary>
            /// Text will be splitted according to discretionary hyphens (soft hyphens).
            /// </summary>
            /// <remarks>See Wikipedia for details https://wikipedia.org/wiki/Soft_hyphen</remarks>
            DiscretionaryHyphenation,

            /// <summary>
            /// Text will be splitted by whitespace.
            /// </summary>
            ByWords,

            /// <summary>
            /// Held by instances made with the parameterless constructor until WrapMode is set.
            /// </summary>
            Undefined
        }

        /// <summary>
        /// Enumerator LineSpacingMode contains modes for line spacing in the DraneZo.Text.TextOptions.
        /// </summary>
        public enum LineSpacingMode
        {
            FontSize,

            FullSize
        }

        private WordWrapMode wrapMode;
        /// <summary>
        /// No constructor sets this, so it starts at FontSize, the first member, as the remarks on
        /// LineSpacing say.
        /// </summary>
        private LineSpacingMode lineSpacing;
        private float subsequentLinesIndent;
        private float firstLineIndent;
        /// <summary>
        /// Changed flag. It becomes true whenever the WrapMode, LineSpacing, SubsequentLinesIndent
        /// or FirstLineIndent setter runs, even with the same value. Constructors leave it false.
        /// </summary>
        private bool _flag;
        /// <summary>
        /// Setting HyphenSymbol does not call SetChanged and never affects the changed flag.
        /// </summary>
        private string _hyphenSymbol;

        /// <summary>
        /// Initializes a new instance of the TextFormattingOptions class.
        /// </summary>
        /// <param name="wrapMode">Soft wrap mode.</param>
        public TextFormattingOptions(WordWrapMode wrapMode)
        {
            HyphenSymbol = string.Empty;
            this.wrapMode = wrapMode;
        }

        /// <summary>
        /// Initializes a new instance of the TextFormattingOptions class.
        /// </summary>
        public TextFormattingOptions()
        {
            HyphenSymbol = string.Empty;
            // Assigns the field rather than WrapMode, so a new instance is not marked changed.
            wrapMode = WordWrapMode.Undefined;
        }

       
        /// <summary>
        /// Gets or sets word wrapping mode.
        /// </summary>
        public WordWrapMode WrapMode
        {
            get => wrapMode;
            set
            {
                wrapMode = value;
                SetChanged(true);
            }
        }

        /// <summary>
        /// Gets or sets line spacing mode.
        /// </summary>
        /// <remarks>LineSpacingMode.FontSize is default mode.</remarks>
        public LineSpacingMode LineSpacing
        {
            get => lineSpacing;
            set
            {
                lineSpacing = value;
                SetChanged(true);
            }
        }

        /// <summary>
        /// Gets or sets hyphen symbol.
        /// </summary>
        public string HyphenSymbol { get => _hyphenSymbol; set => _hyphenSymbol = value; }

        /// <summary>
        /// Gets or sets indentation of lines after the first one.
        /// </summary>
        public float SubsequentLinesIndent
        {
            get => subsequentLinesIndent;
            set
            {
                subsequentLinesIndent = value;
                SetChanged(true);
            }
        }

        /// <summary>
        /// Gets or sets indentation of the first line.
        /// </summary>
        public float FirstLineIndent
        {
            get => firstLineIndent;
            set
            {
                firstLineIndent = value;
                SetChanged(true);
            }
        }

        internal bool IsChanged()
        {
            return this._flag;
        }

        /// <summary>
        /// This is the only place that can set the flag back to false.
        /// </summary>
        internal void SetChanged(bool v)
        {
            this._flag = v;
        }


        internal TextFormattingOptions CopyOptions()
        {
            // Each initializer assignment goes through a setter that calls SetChanged(true), so
            // the copy is always marked changed, whatever the source's flag. HyphenSymbol is not
            // carried over, so the copy keeps the string.Empty set by the constructor.
            var textFormattingOptions = new TextFormattingOptions(WrapMode)
            {
                LineSpacing = LineSpacing,
                SubsequentLinesIndent = SubsequentLinesIndent,
                FirstLineIndent = FirstLineIndent
            };
            return textFormattingOptions;
        }
    }
}
