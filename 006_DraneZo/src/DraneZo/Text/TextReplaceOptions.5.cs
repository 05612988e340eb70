using System;

namespace DraneZo.Text
{
    /// <summary>
    /// Class representing replacement options.
    /// </summary>
    public sealed class TextReplaceOptions : TextOptions
    {
        /// <summary>
        /// Method adjusting font size.
        /// </summary>
        public enum FontSizeAdjustment
        {
            /// <summary>
            /// Do not adjust font size.
            /// </summary>
            None,

            /// <summary>
            /// Shrink font to fit replacement text into the same area as the initial text occupied.
            /// </summary>
            ShrinkToFit,

            /// <summary>
            /// Rescale font while keeping all other text parameters unchanged.
            /// </summary>
            ScaleToFill,
        }

        /// <summary>
        /// Replacement adjustment option.
        /// </summary>
        [Flags]
        public enum ReplaceAdjustment
        {
            /// <summary>
            /// Do not perform any additional adjustments.
            /// </summary>
            None = 0x0,

            /// <summary>
            /// Adjust width of space character specifically (by default space character width is handled as other characters).
            /// </summary>
            AdjustSpaceWidth = 0x1,

            /// <summary>
            /// Try to hyphenate a word in the middle (not good for short lines where a gap will appear).
            /// </summary>
            WholeWordsHyphenation = 0x2,

            /// <summary>
            /// Treat text as form filling text.
            /// </summary>
            IsFormFillingMode = 0x4,

            /// <summary>
            /// Adjusts replacing string by shifting unconditionally string after replacing string
            /// able to handle "MoveTo" and "MoveToNextLine".
            /// </summary>
            ShiftRestOfLine = 0x8,
        }

        /// <summary>
        /// Text fragment replacement scope.
        /// </summary>
        public enum Scope
        {
            /// <summary>
            /// Replace only first occurrence of a string.
            /// </summary>
            REPLACE_FIRST,

            /// <summary>
            /// Replace all occurrences of a string.
            /// </summary>
            REPLACE_ALL,
        }

        /// <summary>
        /// The ReplaceAdjustment constructor leaves this at its zero value, REPLACE_FIRST, so only
        /// the first occurrence is replaced unless ReplaceScope is set.
        /// </summary>
        private Scope _scope;
        /// <summary>
        /// Both bounding-box adjustments start at 0 and take any value, negative included, without
        /// checks.
        /// </summary>
        private double _rightAdjustment;
        private double _leftAdjustment;
        private bool _ignoreParagraphs;
        /// <summary>
        /// Neither constructor assigns this; the documented behaviour without it is to use the page
        /// MediaBox.
        /// </summary>
        private Rectangle _rect;
        /// <summary>
        /// Only the Scope constructor keeps this default. The ReplaceAdjustment constructor
        /// replaces it outright, so passing None there also drops ShiftRestOfLine.
        /// </summary>
        private ReplaceAdjustment _adjustment = ReplaceAdjustment.ShiftRestOfLine;
        /// <summary>
        /// Starts as None, the first enum member, under both constructors.
        /// </summary>
        private FontSizeAdjustment _fontSizeAdjustment;
        /// <summary>
        /// When a MoveTo is met, this is multiplied by TextState.LineSpacing, so a spacing of 10
        /// gives 12 with this default. Zero asks for automatic estimation, and the setter stores
        /// any value, negative included, without checks.
        /// </summary>
        private double _newLineSpacingAdjustment = 1.2;

        /// <summary>
        /// Initializes a new instance of the <see cref="TextReplaceOptions"/> class specifying whether to replace all occurrences or only the first occurrence of a string.
        /// </summary>
        /// <param name="scope">Text fragment replacement scope.</param>
        public TextReplaceOptions(Scope scope)
        {
            // The adjustment field keeps its initializer, ShiftRestOfLine, on this path.
            _scope = scope;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextReplaceOptions"/> class specifying whether additional operations are performed during text replacement.
        /// </summary>
        /// <param name="adjustment">Replacement adjustment action.</param>
        public TextReplaceOptions(ReplaceAdjustment adjustment)
        {
            // Flags may be combined, for example AdjustSpaceWidth | ShiftRestOfLine. Scope is left
            // at REPLACE_FIRST on this path.
            _adjustment = adjustment;
        }

        /// <summary>
        /// Gets or sets whether to replace all occurrences or only the first occurrence of a string.
        /// </summary>
        public Scope ReplaceScope
        {
            get { return _scope; }
            set { _scope = value; }
        }

        /// <summary>
        /// Gets or sets whether to perform additional operations during text replacement.
        /// Default value is <see cref="ReplaceAdjustment.ShiftRestOfLine"/>.
        /// </summary>
        public ReplaceAdjustment ReplaceAdjustmentAction
        {
            get { return _adjustment; }
            // Assigning replaces every flag at once. To add one while keeping the default, OR it
            // with the current value.
            set { _adjustment = value; }
        }

        /// <summary>
        /// Gets or sets new line spacing adjustment factor used in case of occurrence "MoveTo" operator.
        /// This adjustment factor is multiplied by <see cref="DraneZo.Text.TextState.LineSpacing"/> value.
        /// In case of zero value new line spacing will be estimated automatically.
        /// Default value is 1.2.
        /// </summary>
        public double AdjustmentNewLineSpacing
	    {
            get { return _newLineSpacingAdjustment; }
            set { _newLineSpacingAdjustment = value; }
	    }	 
        
        /// <summary>
        /// Gets or sets an adjustment of right coordinate of bounding box for calculating metrics of flat text editing.
        /// Default value is 0.
        /// </summary>
        public double RightAdjustment
	    {
            get { return _rightAdjustment; }
            set { _rightAdjustment = value; }
	    }	 
        
        /// <summary>
        /// Gets or sets an adjustment of left coordinate of bounding box for calculating metrics of flat text editing.
        /// Default value is 0.
        /// </summary>
        public double LeftAdjustment
	    {
            get { return _leftAdjustment; }
            set { _leftAdjustment = value; }
	    }

        /// <summary>
        /// Gets or sets whether to process text within paragraphs (for <see cref="DraneZo.Paragraph"/> object) or process each string separately.
        /// </summary>
        public bool IgnoreParagraphs
	    {
            get { return _ignoreParagraphs; }
            set { _ignoreParagraphs = value; }
	    }

        /// <summary>
        /// Gets or sets whether text replace action should be limited by special area only or page MediaBox is used.
        /// </summary>
        public Rectangle Rectangle
        {
            get { return _rect; }
            set { _rect = value; }
        }

        /// <summary>
        /// Gets or sets whether to perform text replacement by the action defined via <see cref="FontSizeAdjustment"/> enumeration.
        /// </summary>
        public FontSizeAdjustment FontSizeAdjustmentAction
        {
            get { return _fontSizeAdjustment; }
            set { _fontSizeAdjustment = value; }
        }
    }
}
