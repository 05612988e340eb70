using System;

namespace DraneZo.Text
{
    // Defines a set of options for TextFragmentAbsorber.ReplaceText method.
    // If this options are not set then default replacing behaviour is used.
    public sealed class TextReplaceOptions : TextOptions
    {
        // Defines a set of values that specify how existing text shoul be replaced.
        public enum Scope { REPLACE_FIRST, REPLACE_ALL }

        /// <summary>
        /// Left at REPLACE_FIRST, the zero value, when the ReplaceAdjustment constructor is used.
        /// </summary>
        private TextReplaceOptions.Scope replaceScope;

        // Defines the way font size is adjusted while replacing text.
        public enum FontSizeAdjustment
        {
            None = 0,
            ShrinkToFit = 1,
            ScaleToFill = 2,
        }

        // Gets or sets a method used for font size adjustment while replacing text.
        // Default value is FontSizeAdjustment.None.
        public FontSizeAdjustment FontSizeAdjustmentAction
        {
            get { return this.fontSizeAdjustmentAction; }
            set { this.fontSizeAdjustmentAction = value; }
        }
        /// <summary>
        /// Starts as None because no constructor assigns it.
        /// </summary>
        private FontSizeAdjustment fontSizeAdjustmentAction;

        // Defines a set of actions that should be performed by removing and inserting of a text strings.
        [System.Flags]
        public enum ReplaceAdjustment
        {
            /// <summary>
            /// Values are distinct bits so they can be combined; AdjustSpaceWidth | ShiftRestOfLine
            /// gives 9. None clears every action.
            /// </summary>
            None = 0,
            // adjust space width to expand the new string to fit original size
            AdjustSpaceWidth = 1,
            // if some chars of source string doesn't exist in destination font than
            // points to a word wrap this chars.
            WholeWordsHyphenation = 2,
            // form filling mode.
            IsFormFillingMode = 4,
            ShiftRestOfLine = 8,
        }

        // Gets or sets a text replacing adjustment action.
        // Default value is TextReplaceOptions.ReplaceAdjustment.ShiftRestOfLine.
        public ReplaceAdjustment ReplaceAdjustmentAction
        {
            get { return this.replaceAdjustmentAction; }
            set { this.replaceAdjustmentAction = value; }
        }
        /// <summary>
        /// The field initializer runs before this body, so the adjustment action stays
        /// ShiftRestOfLine.
        /// </summary>
        public TextReplaceOptions(Scope scope)
        {
            this.replaceScope = scope;
        }

        /// <summary>
        /// Scope stays REPLACE_FIRST here; passing None drops the ShiftRestOfLine default.
        /// </summary>
        public TextReplaceOptions(ReplaceAdjustment adjustment)
        {
            this.replaceAdjustmentAction = adjustment;
        }

        public Scope ReplaceScope
        {
            get { return this.replaceScope; }
            set { this.replaceScope = value; }
        }

        private ReplaceAdjustment replaceAdjustmentAction = ReplaceAdjustment.ShiftRestOfLine;
        /// <summary>
        /// No range check: zero or negative factors are stored as given.
        /// </summary>
        private double newLineSpacingFactor = 1.2;

        // Gets or sets the line spacing factor used when new lines are inserted.
        public double AdjustmentNewLineSpacing
        {
            get { return this.newLineSpacingFactor; }
            set { this.newLineSpacingFactor = value; }
        }
        /// <summary>
        /// Both margins start at 0 and are stored without validation.
        /// </summary>
        private double rightAdjustment;
        private double leftAdjustment;
        private bool ignoreParagraphs;

        // Gets or sets the right adjustment.
        public double RightAdjustment
        {
            get { return this.rightAdjustment; }
            set { this.rightAdjustment = value; }
        }

        // Gets or sets the left adjustment.
        public double LeftAdjustment
        {
            get { return this.leftAdjustment; }
            set { this.leftAdjustment = value; }
        }

        // Gets or sets option allowing to avoid taking into account paragraph formatting while text processing.
        public bool IgnoreParagraphs
        {
            get { return ignoreParagraphs; }
            set { ignoreParagraphs = value; }
        }

        /// <summary>
        /// No constructor assigns this, so it stays unset until the property is written.
        /// </summary>
        private Rectangle rectangle;

        // Indicate new border for replacing text if not null.
        public Rectangle Rectangle
        {
            get { return rectangle; }
            set { rectangle = value; }
        }
    }
}
