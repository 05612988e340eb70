/*
 * Holds the settings for a text replacement: which matches to replace, a combinable set of layout
 * adjustment flags, line spacing, left and right adjustment values, a paragraph switch, a
 * rectangle and a font-size mode. It only stores values and checks none of them, so any double or
 * flag mix is kept as set. Each constructor sets one setting and leaves the rest at their field
 * defaults.
 */
using DraneZo;

namespace DraneZo.Text
{
    public sealed class TextReplaceOptions : TextOptions
    {
        public enum Scope
        {
            REPLACE_FIRST,
            REPLACE_ALL
        }

        /// <summary>
        /// Members are distinct powers of two so they can be ORed together; for example
        /// AdjustSpaceWidth | ShiftRestOfLine gives 9, and None (0) means no flag is set.
        /// </summary>
        [System.Flags]
        public enum ReplaceAdjustment
        {
            None = 0,
            AdjustSpaceWidth = 1,
            WholeWordsHyphenation = 2,
            IsFormFillingMode = 4,
            ShiftRestOfLine = 8
        }

        public enum FontSizeAdjustment
        {
            None = 0,
            ShrinkToFit = 1,
            ScaleToFill = 2
        }

        private Scope scope;
        /// <summary>
        /// Default when no constructor overrides it, so an object built with the Scope constructor
        /// still carries ShiftRestOfLine.
        /// </summary>
        private ReplaceAdjustment replaceAdjustment = ReplaceAdjustment.ShiftRestOfLine;
        private double adjustmentNewLineSpacing = 1.2;
        private double rightAdjustment;
        private double leftAdjustment;
        private bool ignoreParagraphs;
        private Rectangle rectangle;
        private FontSizeAdjustment fontSizeAdjustment = FontSizeAdjustment.None;

        public TextReplaceOptions(Scope scope)
        {
            this.scope = scope;
        }

        /// <summary>
        /// Scope is not set here, so it stays at its zero value, REPLACE_FIRST.
        /// </summary>
        public TextReplaceOptions(ReplaceAdjustment adjustment)
        {
            replaceAdjustment = adjustment;
        }

        public Scope ReplaceScope
        {
            get => scope;
            set => scope = value;
        }

        public ReplaceAdjustment ReplaceAdjustmentAction
        {
            get => replaceAdjustment;
            set => replaceAdjustment = value;
        }

        public double AdjustmentNewLineSpacing
        {
            get => adjustmentNewLineSpacing;
            set => adjustmentNewLineSpacing = value;
        }

        public double RightAdjustment
        {
            get => rightAdjustment;
            set => rightAdjustment = value;
        }

        public double LeftAdjustment
        {
            get => leftAdjustment;
            set => leftAdjustment = value;
        }

        public bool IgnoreParagraphs
        {
            get => ignoreParagraphs;
            set => ignoreParagraphs = value;
        }

        public Rectangle Rectangle
        {
            get => rectangle;
            set => rectangle = value;
        }

        public FontSizeAdjustment FontSizeAdjustmentAction
        {
            get => fontSizeAdjustment;
            set => fontSizeAdjustment = value;
        }
    }
}
