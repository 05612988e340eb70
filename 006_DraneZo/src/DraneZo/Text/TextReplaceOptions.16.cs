using System;

namespace DraneZo.Text
{
    /// <summary>
    /// Class represents text replacement settings.
    /// </summary>
    public sealed class TextReplaceOptions : TextOptions
    {
        #region Enums

        /// <summary>
        /// Enum values define action to be done after replacement of text in the form field are done. (for example shift rest of text in line in case we replace text "Two" -> "Four")
        /// </summary>
        [Flags]
        public enum ReplaceAdjustment
        {
            /// <summary>
            /// Do not define an action to be done after replacement.
            /// </summary>
            None = 0,

            /// <summary>
            /// TextFragment will be adjusted to 'compress/fit' the original width by adjusting the space width if necessary. This action makes sense only if the second replacement option is used.
            /// </summary>
            AdjustSpaceWidth = 1,

            /// <summary>
            /// Tries to make hyphenation for the whole words which is available for sequence after the replacement action.
            /// </summary>
            WholeWordsHyphenation = 2,

            /// <summary>
            /// The action is used when filling text on form
            /// </summary>
            IsFormFillingMode = 3,

            /// <summary>
            /// Shifts rest of text in line when replacement is being performed
            /// </summary>
            ShiftRestOfLine = 4,
        }

        /// <summary>
        /// Scope of the actions performed by the replacement method.
        /// </summary>
        public enum Scope
        {
            /// <summary>
            /// Replace only the first occurrence.
            /// </summary>
            REPLACE_FIRST = 0,

            /// <summary>
            /// Replace all occurrences.
            /// </summary>
            REPLACE_ALL = 1,
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates an instance of the <see cref="TextReplaceOptions"/>.
        /// </summary>
        /// <param name="scope">Scope of the actions performed by the replacement method.</param>
        public TextReplaceOptions(Scope scope)
        {
            // Only the scope is taken here. The field initializers keep the adjustment at
            // ShiftRestOfLine, line spacing at 1.2, both margins at 0 and IgnoreParagraphs at
            // false.
            _replaceScope = scope;
        }

        /// <summary>
        /// Creates an instance of the <see cref="TextReplaceOptions"/>.
        /// </summary>
        /// <param name="adjustment">Adjusments to the text after replacements.</param>
        public TextReplaceOptions(ReplaceAdjustment adjustment)
        {
            // Scope is not assigned here, so it keeps the enum default of 0, which is
            // REPLACE_FIRST. The given adjustment replaces the ShiftRestOfLine initializer rather
            // than adding to it, so passing None drops ShiftRestOfLine.
            _replaceAdjustment = adjustment;
        }

        #endregion

        #region Fields & Properties
        /// <summary>
        /// Current scope.
        /// </summary>
        private Scope _replaceScope;
        /// <summary>
        /// Current <see cref="ReplaceAdjustment"/>
        /// </summary>
        private ReplaceAdjustment _replaceAdjustment = ReplaceAdjustment.ShiftRestOfLine;
        /// <summary>
        /// Current spacing.
        /// </summary>
        private double _adjustmentNewLineSpacing = 1.2;
        /// <summary>
        /// Right margin
        /// </summary>
        private double _rightAdjustment;
        /// <summary>
        /// Left margin
        /// </summary>
        private double _leftAdjustment;
        /// <summary>
        /// Ignore paragraphs indents and margins.
        /// </summary>
        private bool _ignoreParagraphs;

        /// <summary>
        /// Gets or sets the scope of the replacement method. The scope corresponds to the action that should be performed. Default is <see cref="Scope.REPLACE_FIRST"/>.
        /// </summary>
        /// <value>The scope of the replacement operation. If the property is set to <see cref="Scope.REPLACE_ALL"/>, then all matches in the found paragraphs are replaced.
        /// If the property is set to <see cref="Scope.REPLACE_FIRST"/>, then only the first match in the found paragraphs is replaced.</value>
        public Scope ReplaceScope
        {
            get { return _replaceScope; }
            // Stored without checks, so an integer cast to Scope outside 0 and 1 is kept as is.
            set { _replaceScope = value; }
        }

        /// <summary>
        /// Gets or sets the type of adjustment/formatting to be performed after replacing operation, if necessary.
        /// </summary>
        public ReplaceAdjustment ReplaceAdjustmentAction 
        {
            // Values are bit flags and may be combined. IsFormFillingMode is 3, which has the same
            // bits as AdjustSpaceWidth | WholeWordsHyphenation, so that pair cannot be told apart
            // from it by value. ShiftRestOfLine (4) is a separate bit.
            get { return _replaceAdjustment; }
            set { _replaceAdjustment = value; }
        }

        /// <summary>
        /// Gets or sets the adjusment to the line spacing when new line should be added due to the string replacement. Default is 1.2.
        /// </summary>
        public double AdjustmentNewLineSpacing 
        {
            get { return _adjustmentNewLineSpacing; }
            // No range check is made, so zero or negative spacing is stored as given.
            set { _adjustmentNewLineSpacing = value; }
        }

        /// <summary>
        /// Gets or sets the right margin. Right margin the border of the area where the next line starts,  This line may or may not be in the new line.  It is managed by the value of <see cref="RightAdjustment"/>
        /// </summary>
        public double RightAdjustment
        {
            // Both margins default to 0 and are stored as given, with no check of their sign or of
            // one against the other.
            get { return _rightAdjustment; }
            set { _rightAdjustment = value; }
        }

        /// <summary>
        /// Gets or sets the left margin. Left margin is the border of the area where the new line starts. It should be in a new line due to the borders of the paragraph.  It is managed by the value <see cref="LeftAdjustment"/>.
        /// </summary>
        public double LeftAdjustment 
        {
            get { return _leftAdjustment; }
            set { _leftAdjustment = value; }
        }

        /// <summary>
        /// Gets or sets the indents and margins from this paragraph are ignored.  It might be helpful for searching and replacement on form if there are predefined indents and margins set in the form, which differ from the set in the document.
        /// </summary>
        public bool IgnoreParagraphs 
        {
            // Defaults to false and is stored without checks.
            get { return _ignoreParagraphs; }
            set { _ignoreParagraphs = value; }
        }
        #endregion
    }
}
