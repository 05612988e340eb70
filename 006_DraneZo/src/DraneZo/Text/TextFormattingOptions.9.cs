using System.Linq;

namespace DraneZo.Text
{
    /// <summary>
    /// Text format options for compiling PDF document via TextFragment.
    /// </summary>
    public sealed class TextFormattingOptions : TextOptions
    {
        /// <summary>
        /// Fields are assigned directly, not through the setters, so a new instance reports
        /// IsModified() as false. HyphenSymbol starts as an empty string rather than null.
        /// </summary>
        public TextFormattingOptions(WordWrapMode wrapMode) : base()
        {
            HyphenSymbol = string.Empty;
            this.wrapMode = wrapMode;
        }

        /// <summary>
        /// Same start state as the other constructor, with WrapMode left as Undefined.
        /// </summary>
        public TextFormattingOptions() : base()
        {
            HyphenSymbol = string.Empty;
            wrapMode = WordWrapMode.Undefined;
        }

		/// <summary>
		/// Text wrapping modes.
		/// Wrapping at the hyphenation points or by words.
		/// </summary>
		public enum WordWrapMode
        {
			/// <summary>
			/// No wrap.
			/// </summary>
			NoWrap,
            /// <summary>
            /// Wrap at the discretion of hyphenation points.
            /// </summary>
            DiscretionaryHyphenation,
			/// <summary>
			/// Wrap by words.
			/// </summary>
			ByWords,
            /// <summary>
            /// Mode not defined.
            /// </summary>
            Undefined
        }

        /// <summary>
        /// Tells how line spacing should be calculated.
        /// Usually the same with LS in Word.
        /// </summary>
        public enum LineSpacingMode
        {
            /// <summary>
            /// Calculate line spacing based on current font size.
            /// </summary>
            FontSize,

            /// <summary>
            /// Calculate line spacing based on biggest font in line.
            /// </summary>
            FullSize
        }

        WordWrapMode wrapMode;
        LineSpacingMode lineSpacingMode;
        float subsequentLinesIndent;
        float firstLineIndent;
        bool toolsUpdateLinePositionWhenAddingContentOption;
        string hyphenSuffix;

        /// <summary>
        /// True once WrapMode, LineSpacing, SubsequentLinesIndent or FirstLineIndent has been set,
        /// even to its current value; setting HyphenSymbol never sets it.
        /// </summary>
        internal bool IsModified()
        {
            return toolsUpdateLinePositionWhenAddingContentOption;
        }

        internal void SetModified(bool value)
        {
            toolsUpdateLinePositionWhenAddingContentOption = value;
        }
        /// <summary>
        /// Copies wrap mode, line spacing and both indents. HyphenSymbol is not carried over, so
        /// the copy's is empty. Because the copy is filled through the setters, it always reports
        /// IsModified() as true, whatever the source reports.
        /// </summary>
        internal TextFormattingOptions Clone()
        {
            TextFormattingOptions opt = new TextFormattingOptions(this.WrapMode);
            opt.LineSpacing = this.LineSpacing;
            opt.SubsequentLinesIndent = this.SubsequentLinesIndent;
            opt.FirstLineIndent = this.FirstLineIndent;
            return opt;
        }

        /// <summary>
        /// Text wrap options.
        /// Wrapping by the hyphenation points or by words.
        /// </summary>
        public WordWrapMode WrapMode
        {
            get { return wrapMode; }
            set
            {
                wrapMode = value;
                SetModified(true);
            }
        }

        /// <summary>
        /// Line spacing calculation mode.
        /// Can be calculated based on font size or on biggest font size of fonts in line.
        /// </summary>
        public LineSpacingMode LineSpacing
        {
            get { return lineSpacingMode; }
            set
            {
                lineSpacingMode = value;
                SetModified(true);
            }
        }

        /// <summary>
        /// Hyphenation symbol (i.e. -) that appears at the end of line when word-wrapping occurs at the hyphenation point.
        /// Default HyphenSymbol is an empty string.
        /// </summary>
        public string HyphenSymbol
        {
            get { return hyphenSuffix; }
            // Leaves the modified flag untouched; null is stored as given.
            set { hyphenSuffix = value; }
        }


        /// <summary>
        /// Indent of lines starting from the second one.
        /// Measuring units are points. 
        /// </summary>
        public float SubsequentLinesIndent
        {
            get
            {
                return subsequentLinesIndent;
            }
            set
            {
                subsequentLinesIndent = value;
                SetModified(true);
            }
        }

        /// <summary>
        /// Indent of first line.
        /// Measuring units are points.
        /// Default value is 0.
        /// </summary>
        public float FirstLineIndent
        {
            get
            {
                return firstLineIndent;
            }
            set
            {
                firstLineIndent = value;
                SetModified(true);
            }
        }
    }
}
