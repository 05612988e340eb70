using System;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents text replace options which are applied to the text fragment in order to make more accurate text replace.
    /// </summary>
    public sealed class TextReplaceOptions : TextOptions
    {
        /// <summary>
        /// Neither constructor sets this unless it is passed in, so the ReplaceAdjustment
        /// constructor leaves it at REPLACE_FIRST, the zero member of Scope.
        /// </summary>
        private Scope _schope;

        /// <summary>
        /// Only the Scope constructor keeps this default; the ReplaceAdjustment constructor
        /// overwrites it, so pass ShiftRestOfLine explicitly to keep the shift.
        /// </summary>
        private ReplaceAdjustment _replaceAdjustment = ReplaceAdjustment.ShiftRestOfLine;
        /// <summary>
        /// The 1.2 default holds unless AdjustmentNewLineSpacing is set; neither constructor
        /// touches it.
        /// </summary>
        private double _newLineSpacing = 1.2;

        /// <summary>
        /// Both indents start at zero and are stored without range checks, so negative or oversized
        /// values pass through unchanged.
        /// </summary>
        private double _rightAdjustment;
        private double _leftAdjustment;

        private bool _ignoreParagraphs;

        /// <summary>
        /// Left unassigned by both constructors until the Rectangle setter is called.
        /// </summary>
        private DraneZo.Rectangle _rect;

        /// <summary>
        /// Starts at None, the zero member of FontSizeAdjustment.
        /// </summary>
        private FontSizeAdjustment _fontSizeAdjustment;

        /// <summary>
        /// Constructor for Scope
        /// </summary>
        /// <param name="scope">Replacement Page Scope</param>
        public TextReplaceOptions(Scope scope)
        {
            // The replace adjustment keeps its ShiftRestOfLine default here.
            this._schope = scope;
        }

        /// <summary>
        /// Constructor for ReplaceAdjustment
        /// </summary>
        public TextReplaceOptions(ReplaceAdjustment adjustment)
        {
            // Scope is not set here, so it stays REPLACE_FIRST.
            this._replaceAdjustment = adjustment;
        }

        /// <summary>
        /// Gets or sets a value which contains all the pages, where replacing
        /// </summary>
        public Scope ReplaceScope
        {
            get { return this._schope; }
            set { this._schope = value; }
        }

        /// <summary>
        ///  Gets or sets a value which contains all the adjustment, which will be applied when replacing
        /// </summary>
        public ReplaceAdjustment ReplaceAdjustmentAction
        {
            get { return this._replaceAdjustment; }
            set { this._replaceAdjustment = value; }
        }

        /// <summary>
        ///  Gets or sets  the new Line spaceing value when wholewords hyphenation
        /// </summary>
        public double AdjustmentNewLineSpacing
        {
            get { return this._newLineSpacing; }
            set { this._newLineSpacing = value; }
        }

        /// <summary>
        /// Gets or sets the size of the need to indent, if the value is not valid, this will not work
        /// </summary>
        public double RightAdjustment
        {
            get { return this._rightAdjustment; }
            set { this._rightAdjustment = value; }
        }

        /// <summary>
        ///  Gets or sets the size of the need to indent, if the value is not valid, this will not work
        /// </summary>
        public double LeftAdjustment
        {
            get { return this._leftAdjustment; }
            set { this._leftAdjustment = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether force replacement of each separate paragraph, even if paragraph is inside the line
        /// </summary>
        public bool IgnoreParagraphs
        {
            get { return this._ignoreParagraphs; }
            set { this._ignoreParagraphs = value; }
        }

        /// <summary>
        /// Gets or sets the rectangle boundaries of the place that is being adjusted, if it is empty, then use the PageRect
        /// </summary>
        public DraneZo.Rectangle Rectangle
        {
            get { return this._rect; }
            set { this._rect = value; }
        }

        /// <summary>
        /// Gets or sets FontSizeAdjustmentAction.
        /// </summary>
        public FontSizeAdjustment FontSizeAdjustmentAction
        {
            get { return this._fontSizeAdjustment; }
            set { this._fontSizeAdjustment = value; }
        }

        /// <summary>
        /// Represents font size adjustment options applied when text is replaced.
        /// </summary>
        public enum FontSizeAdjustment
        {
            /// <summary>
            /// without any adjustment
            /// </summary>
            None,

            /// <summary>
            /// zoom out font size to keep all content
            /// </summary>
            ShrinkToFit,

            /// <summary>
            /// filling replace area
            /// </summary>
            ScaleToFill
        }

        /// <summary>
        /// Represents replacement adjustments.
        /// </summary>
        [Flags]
        public enum ReplaceAdjustment
        {
            /// <summary>
            /// Represents None Adjustment
            /// </summary>
            None = 0x00,

            /// <summary>
            /// Represents Adjust Space Width
            /// </summary>
            AdjustSpaceWidth = 0x01,

            /// <summary>
            /// Represents Word Hyphenation
            /// </summary>
            WholeWordsHyphenation = 0x02,

            /// <summary>
            /// Like the other members this is a distinct bit, so it can be or-ed with them;
            /// IsFormFillingMode | ShiftRestOfLine is 0x0C.
            /// </summary>
            IsFormFillingMode = 0x04,

            /// <summary>
            /// Shift rest of the line caused by a difference in width between text before replacement and after.
            /// </summary>
            ShiftRestOfLine = 0x08
        }

        /// <summary>
        /// Represents pages replacement options.
        /// </summary>
        public enum Scope
        {
            /// <summary>
            /// Replaces only the first occurrence.
            /// </summary>
            REPLACE_FIRST,

            /// <summary>
            /// Replaces all occurrences.
            /// </summary>
            REPLACE_ALL
        }
    }
}
