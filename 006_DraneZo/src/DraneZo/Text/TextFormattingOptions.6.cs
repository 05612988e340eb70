using System.Drawing;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents text formatting settings
    /// </summary>
    public sealed class TextFormattingOptions : TextOptions
    {
        /// <summary>
        /// Represents Line Spacing mode
        /// </summary>
        public enum LineSpacingMode
        {
            /// <summary>
            /// Font size
            /// </summary>
            FontSize,
            /// <summary>
            /// Full size
            /// </summary>
            FullSize
        }
        /// <summary>
        /// Represents Word Wrap Mode
        /// </summary>
        public enum WordWrapMode
        {
            /// <summary>
            /// No Wrap
            /// </summary>
            NoWrap,
            /// <summary>
            /// Discretionary hyphenation
            /// </summary>
            DiscretionaryHyphenation,
            /// <summary>
            /// By words
            /// </summary>
            ByWords,
            /// <summary>
            /// No value was set for the property.
            /// </summary>
            Undefined
        }

        private WordWrapMode wrapMode;
        private LineSpacingMode lineSpacing;
        private float subsequentLinesIndent;
        private float firstLineIndent;
        private bool isDirty;
        private string hyphenSymbol;

        /// <summary>
        /// Fields are assigned directly here rather than through the setters, so a new instance
        /// starts clean. Line spacing defaults to FontSize and both indents to zero.
        /// </summary>
        public TextFormattingOptions(WordWrapMode wrapMode) : base()
        {
            this.hyphenSymbol = string.Empty;
            this.wrapMode = wrapMode;
        }

        public TextFormattingOptions() : base()
        {
            this.hyphenSymbol = string.Empty;
            // Undefined marks that no wrap mode was chosen, as distinct from NoWrap.
            this.wrapMode = WordWrapMode.Undefined;
        }

        /// <summary>
        /// The flag stays set until a caller clears it with SetDirty(false).
        /// </summary>
        internal bool GetDirty()
        {
            return isDirty;
        }

        internal void SetDirty(bool val)
        {
            isDirty = val;
        }

        internal TextFormattingOptions CloneOptions()
        {
            // Copies wrap mode, line spacing and both indents. The property setters run on the
            // copy, so a fresh clone always reports dirty.
            var result = new TextFormattingOptions(WrapMode);
            result.LineSpacing = LineSpacing;
            result.SubsequentLinesIndent = SubsequentLinesIndent;
            result.FirstLineIndent = FirstLineIndent;
            return result;
        }

        /// <summary>
        /// Gets or sets word wrap mode
        /// </summary>
        public WordWrapMode WrapMode
        {
            get { return wrapMode; }
            set
            {
                wrapMode = value;
                // Any assignment marks the options dirty, even one that repeats the current value.
                SetDirty(true);
            }
        }

        /// <summary>
        /// Gets or sets line spacing mode
        /// </summary>
        public LineSpacingMode LineSpacing
        {
            get { return lineSpacing; }
            set
            {
                lineSpacing = value;
                SetDirty(true);
            }
        }

        /// <summary>
        /// Gets or sets hyphen symbol
        /// </summary>
        public string HyphenSymbol
        {
            get { return hyphenSymbol; }
            // Unlike the other settings, changing the hyphen leaves the dirty flag untouched.
            set { hyphenSymbol = value; }
        }


        /// <summary>
        /// Gets or sets indent for subsequent lines
        /// </summary>
        public float SubsequentLinesIndent
        {
            get { return subsequentLinesIndent; }
            set
            {
                subsequentLinesIndent = value;
                SetDirty(true);
            }
        }

        /// <summary>
        /// Gets or sets indent for first line
        /// </summary>
        public float FirstLineIndent
        {
            get { return firstLineIndent; }
            set
            {
                firstLineIndent = value;
                SetDirty(true);
            }
        }
    }
}
