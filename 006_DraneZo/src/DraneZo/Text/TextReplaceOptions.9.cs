using DraneZo;
using DraneZo.Text;
using System;


namespace DraneZo.Text
{
    /// <summary>
    /// Represents class to define options for text replacement on page
    /// </summary>
    public sealed class TextReplaceOptions : TextOptions
    {
        /// <summary>
        /// REPLACE_FIRST is the default value 0, so it applies whenever a scope is never set.
        /// </summary>
        public enum Scope
        {
            REPLACE_FIRST,
            REPLACE_ALL
        }
        /// <summary>
        /// Values are bit flags combined with |, for example AdjustSpaceWidth | ShiftRestOfLine
        /// gives 0x09. A new member must take an unused single bit, such as 0x10.
        /// </summary>
        [Flags]
        public enum ReplaceAdjustment
        {
            /// <summary>
            /// No additional width adjustments
            /// </summary>
            None = 0x00,
            AdjustSpaceWidth = 0x01,
            WholeWordsHyphenation = 0x02,
            IsFormFillingMode = 0x04,
            ShiftRestOfLine = 0x08
        }

        /// <summary>
        /// Font size adjustments for replaced text
        /// </summary>
        public enum FontSizeAdjustment
        {
            /// <summary>
            /// No font size adjustment available
            /// </summary>
            None,
            /// <summary>
            /// Shrink font size if it doesn't fit in placeholder width
            /// </summary>
            ShrinkToFit,
            /// <summary>
            /// Scale font size to fit in placeholder width
            /// </summary>
            ScaleToFill
        }

        /// <summary>
        /// Used text replacement scope
        /// </summary>
        private Scope scope;

        /// <summary>
        /// Used replacement adjustments
        /// </summary>
        private ReplaceAdjustment adjustments = ReplaceAdjustment.ShiftRestOfLine;

        /// <summary>
        /// Font size adjustments for replaced text
        /// </summary>
        private FontSizeAdjustment fontSizeAdjustment;

        /// <summary>
        /// New line spacing for replaced text
        /// </summary>
        private double adjustmentNewLineSpacing = 1.2;

        /// <summary>
        /// Right width adjustment for replaced text
        /// </summary>
        private double rWADjustment;

        /// <summary>
        /// Left width adjustment for replaced text
        /// </summary>
        private double lWADjustment;

        /// <summary>
        /// Ignores paragraph properties for replaced text
        /// </summary>
        private bool ignoreParagraphs;


        /// <summary>
        /// Inner text rectangle
        /// </summary>
        private Rectangle rectangle;

        /// <summary>
        /// Creates instance of TextReplaceOptions class with specified text replacement scope
        /// </summary>
        /// <param name="scope">Defines within which scope text replacement will be done on the page</param>
        public TextReplaceOptions(Scope scope)
        {
            // The adjustments keep their field default, ShiftRestOfLine.
            this.scope = scope;
        }

        /// <summary>
        /// Create instance of TextReplaceOptions class with specified text replacement adjustment action
        /// </summary>
        /// <param name="adjustment">Defines which adjustment will be done on the page</param>
        public TextReplaceOptions(ReplaceAdjustment adjustment)
        {
            // This replaces the whole flag set, so passing None drops the ShiftRestOfLine default.
            // The scope stays REPLACE_FIRST.
            adjustments = adjustment;
        }

        /// <summary>
        /// Defines within which scope text replacement will be done
        /// </summary>
        public Scope ReplaceScope
        {
            get { return scope; }
            set { scope = value; }
        }

        /// <summary>
        /// Defines which adjustment will be done on the page
        /// </summary>
        public ReplaceAdjustment ReplaceAdjustmentAction
        {
            get { return adjustments; }
            // Assigning replaces every flag. To add one, combine it with the current value using
            // |.
            set { adjustments = value; }
        }

        /// <summary>
        /// Defines line spacing value on the page
        /// </summary>
        public double AdjustmentNewLineSpacing
        {
            get { return adjustmentNewLineSpacing; }
            // No range check is made, so zero or negative values are stored as given. The default
            // is 1.2.
            set { adjustmentNewLineSpacing = value; }
        }

        /// <summary>
        /// Defaults to 0 and is stored without validation.
        /// </summary>
        public double RightAdjustment
        {
            get => rWADjustment;
            set => rWADjustment = value;
        }

        /// <summary>
        /// Defaults to 0 and is stored without validation.
        /// </summary>
        public double LeftAdjustment
        {
            get => lWADjustment;
            set => lWADjustment = value;
        }

        /// <summary>
        /// Defines whether paragraph properties will be ignored
        /// </summary>
        public bool IgnoreParagraphs
        {
            get { return ignoreParagraphs; }
            set { ignoreParagraphs = value; }
        }

        /// <summary>
        /// Defines the rectangle to display text
        /// </summary>
        public Rectangle Rectangle
        {
            get { return rectangle; }
            set { rectangle = value; }
        }

        /// <summary>
        /// Font size adjustment for replaced text
        /// </summary>
        public FontSizeAdjustment FontSizeAdjustmentAction
        {
            get { return fontSizeAdjustment; }
            set { fontSizeAdjustment = value; }
        }
    }
}
