namespace DraneZo.Text
{
    /// <summary>
    /// Represents text replace options
    /// </summary>
    public sealed class TextReplaceOptions : TextOptions
    {
        private TextReplaceOptions.Scope replaceScope;
        /// <summary>
        /// Both adjustments start at 0.0 and accept any value, including negative ones.
        /// </summary>
        private double rightAdjustment;
        private double leftAdjustment;
        private bool ignoreParagraphs;
        /// <summary>
        /// Null until assigned, because no constructor sets it.
        /// </summary>
        private Rectangle rectangle;
        /// <summary>
        /// Starts as None (0) in both constructors.
        /// </summary>
        private TextReplaceOptions.FontSizeAdjustment fontSizeAdjustmentAction;
        /// <summary>
        /// Field initializers run before either constructor body, so the scope constructor keeps
        /// ShiftRestOfLine and the adjustment constructor overwrites it.
        /// </summary>
        private TextReplaceOptions.ReplaceAdjustment replaceAdjustmentAction = TextReplaceOptions.ReplaceAdjustment.ShiftRestOfLine;
        /// <summary>
        /// Neither constructor touches this, so every instance starts at 1.2.
        /// </summary>
        private double adjustmentNewLineSpacing = 1.2;

        /// <summary>
        /// Creates a text replace option object
        /// </summary>
        /// <param name="scope">The scope of the replacement</param>
        public TextReplaceOptions(TextReplaceOptions.Scope scope)
        {
            this.replaceScope = scope;
        }

        /// <summary>
        /// Creates a text replace option object
        /// </summary>
        /// <param name="adjustment">The action performed after the text is replaced</param>
        public TextReplaceOptions(TextReplaceOptions.ReplaceAdjustment adjustment)
        {
            // replaceScope is left at its default, REPLACE_FIRST (0).
            this.replaceAdjustmentAction = adjustment;
        }

        /// <summary>
        /// The scope of the replacement
        /// </summary>
        public TextReplaceOptions.Scope ReplaceScope
        {
            get { return this.replaceScope; }
            set { this.replaceScope = value; }
        }

        /// <summary>
        /// The action performed after the text is replaced. Default value is ShiftRestOfLine.
        /// </summary>
        public TextReplaceOptions.ReplaceAdjustment ReplaceAdjustmentAction
        {
            get { return this.replaceAdjustmentAction; }
            set { this.replaceAdjustmentAction = value; }
        }

        /// <summary>
        /// The line spacing used when new lines are added. Default value is 1.2.
        /// </summary>
        public double AdjustmentNewLineSpacing
        {
            get { return this.adjustmentNewLineSpacing; }
            set { this.adjustmentNewLineSpacing = value; }
        }

        /// <summary>
        /// The right adjustment
        /// </summary>
        public double RightAdjustment
        {
            get { return this.rightAdjustment; }
            set { this.rightAdjustment = value; }
        }

        /// <summary>
        /// The left adjustment
        /// </summary>
        public double LeftAdjustment
        {
            get { return this.leftAdjustment; }
            set { this.leftAdjustment = value; }
        }

        /// <summary>
        /// If it is true then paragraphs are ignored
        /// </summary>
        public bool IgnoreParagraphs
        {
            get { return this.ignoreParagraphs; }
            set { this.ignoreParagraphs = value; }
        }

        /// <summary>
        /// The rectangle area of the replacement
        /// </summary>
        public Rectangle Rectangle
        {
            get { return this.rectangle; }
            set { this.rectangle = value; }
        }

        /// <summary>
        /// The font size adjustment action
        /// </summary>
        public TextReplaceOptions.FontSizeAdjustment FontSizeAdjustmentAction
        {
            get { return this.fontSizeAdjustmentAction; }
            set { this.fontSizeAdjustmentAction = value; }
        }

        /// <summary>
        /// Font size adjustment actions
        /// </summary>
        public enum FontSizeAdjustment
        {
            None = 0,
            ShrinkToFit = 1,
            ScaleToFill = 2,
        }

        /// <summary>
        /// Actions performed after the text is replaced
        /// </summary>
        [System.Flags]
        public enum ReplaceAdjustment
        {
            /// <summary>
            /// The flag values are distinct powers of two, so they can be combined. For example,
            /// AdjustSpaceWidth | ShiftRestOfLine gives 9.
            /// </summary>
            None = 0,
            AdjustSpaceWidth = 1,
            WholeWordsHyphenation = 2,
            IsFormFillingMode = 4,
            ShiftRestOfLine = 8,
        }

        /// <summary>
        /// Scopes of the replacement
        /// </summary>
        public enum Scope
        {
            /// <summary>
            /// REPLACE_FIRST is 0, so it is the default value of this enum.
            /// </summary>
            REPLACE_FIRST = 0,
            REPLACE_ALL = 1,
        }
    }
}
