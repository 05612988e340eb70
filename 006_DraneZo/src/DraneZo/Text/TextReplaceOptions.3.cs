using System;
using DraneZo;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents a set of optional parameters for replace text operation(s).
    /// see <see cref="TextFragmentAbsorber"/> - the way to search a text on PDF page.
    /// see <see cref="TextAbsorber"/> - the way to search a text on entire PDF document.
    /// </summary>
    public sealed class TextReplaceOptions : TextOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TextReplaceOptions"/> class.
        /// </summary>
        /// <param name="scope">The replacement scope option.</param>
        public TextReplaceOptions(Scope scope)
        {
            // Only the scope is set here. The adjustment keeps its field default ShiftRestOfLine,
            // so characters after a replacement can move unless ReplaceAdjustmentAction is
            // changed.
            this.scope = scope;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextReplaceOptions"/> class.
        /// </summary>
        /// <param name="adjustment">The replacement text formatting mode.</param>
        public TextReplaceOptions(ReplaceAdjustment adjustment)
        {
            // Only the adjustment is set here. The scope keeps its zero value REPLACE_FIRST, so
            // only the first occurrence is replaced unless ReplaceScope is set.
            this.adjustment = adjustment;
        }

        /// <summary>
        /// The text replace scope options.
        /// </summary>
        public enum Scope
        {
            /// <summary>Only first occurrence of the searched text will be replaced.</summary>
            REPLACE_FIRST,
            /// <summary>All occurrences of the searched text will be replaced.</summary>
            REPLACE_ALL
        }

        /// <summary>
        /// The replacement text formatting mode.
        /// By default, the replaced text is only positioned above the rest of its line,
        /// and the rest of the characters stay where they are.
        /// By using enum members mentioned here, it is possible to automatically format the new text;
        /// the values can even be combined (bitwise 'OR' operation).
        /// </summary>
        [Flags]
        public enum ReplaceAdjustment
        {
            /// <summary>
            /// The replaced text is only positioned above the rest of its line, and the rest of the characters stay where they are.
            /// If other replace parameters are used together with this one, the text will be formatted accordingly.
            /// </summary>
            None = 0,
            /// <summary>
            /// Adjust the length of all spaces in a line to make new text take the same width as old text did.
            /// </summary>
            AdjustSpaceWidth = 1,
            /// <summary>
            /// Hyphenate words that don't entirely fit within the line. Old characters that are not replaced will still be left where they are.
            /// Note that if this option is given, the other adjustments work as if <see cref="ShiftRestOfLine"/> had been used,
            /// but then the entire paragraph is reformatted again after the replacements if necessary.
            /// Thus, the layout is changed similarly to what would happen in word processors.
            /// The result is probably not what you want in cases where you only need to update few numbers inside existing structured text, such as tables.
            /// Cannot be used together with <see cref="ShiftRestOfLine"/>.
            /// </summary>
            WholeWordsHyphenation = 2,
            /// <summary>
            /// Use form filling mode: all the remaining characters that would have to be moved (after one replacement) are actually kept at the old position.
            /// This mode is intended specifically to update existing PDF forms while keeping their layout intact.
            /// </summary>
            IsFormFillingMode = 4,
            /// <summary>
            /// Like <see cref="AdjustSpaceWidth"/>, but if necessary, all characters after the replaced ones are moved to the left or right
            /// in order to keep the length of their text unchanged.
            /// This mode can cause changes in layout that make it unsuitable for some use cases.
            /// Cannot be used together with <see cref="WholeWordsHyphenation"/>.
            /// </summary>
            ShiftRestOfLine = 8
        }

        /// <summary>
        /// The text replacement font size 
        /// </summary>
        public enum FontSizeAdjustment
        {
            /// <summary>Text will not be modified to fit to the space</summary>
            None,
            /// <summary>Text will be shrunk to fit to the space.
            /// This action will be done when the text after replacement can not fit in replaced area.
            /// Replaced text will take all required height of the text rectangle</summary>
            ShrinkToFit,
            /// <summary>Text will be scaled to take all space.
            /// None of other actions take effect.
            /// Replaced text will be scaled at all space that can be taken with given text rectangle.</summary>
            ScaleToFill
        }

        /// <summary>
        /// Sets or gets the replacement scope option.
        /// </summary>
        /// <value>One of the Scope members.</value>
        public Scope ReplaceScope
        {
            get { return this.scope; }
            // Because this can be set after construction, an instance built with an adjustment can
            // still be switched to REPLACE_ALL.
            set { this.scope = value; }
        }

        /// <summary>
        /// Sets or gets the replacement text formatting mode.
        /// </summary>
        /// <value>
        /// By default, the replaced text is only positioned above the rest of its line,
        /// and the rest of the characters stay where they are.
        /// By using enum members mentioned here, it is possible to automatically format the new text;
        /// the values can even be combined (bitwise 'OR' operation).
        /// </value>
        public ReplaceAdjustment ReplaceAdjustmentAction
        {
            get { return this.adjustment; }
            // The value is stored as given, with no check on which flags are combined. For
            // example, AdjustSpaceWidth | IsFormFillingMode is stored as 5.
            set { this.adjustment = value; }
        }

        /// <summary>
        /// Gets or sets the space between lines of the text after replacement.
        /// </summary>
        public double AdjustmentNewLineSpacing
        {
            get { return this.adjustmentNewLineSpacing; }
            set { this.adjustmentNewLineSpacing = value; }
        }

        /// <summary>
        /// Gets or sets the right adjustment of the replacing text.
        /// </summary>
        public double RightAdjustment
        {
            get { return this.rightAdjustment; }
            set { this.rightAdjustment = value; }
        }

        /// <summary>
        /// Gets or sets the left adjustment of the replacing text.
        /// </summary>
        public double LeftAdjustment
        {
            get { return this.leftAdjustment; }
            set { this.leftAdjustment = value; }
        }

        /// <summary>
        /// Gets or sets whether searching text should exclude the paragraphs.
        /// </summary>
        public bool IgnoreParagraphs
        {
            get { return this.ignoreParagraphs; }
            set { this.ignoreParagraphs = value; }
        }

        /// <summary>
        /// Gets or sets a rectangle where text to be replaced.
        /// </summary>
        public Rectangle Rectangle
        {
            get { return this.txtRectangle; }
            set { this.txtRectangle = value; }
        }

        /// <summary>
        /// Gets or sets the the text replacement font size.
        /// </summary>
        public FontSizeAdjustment FontSizeAdjustmentAction
        {
            get { return this.fontTextAdjustment; }
            set { this.fontTextAdjustment = value; }
        }

        /// <summary>
        /// REPLACE_FIRST is member zero, so it is the scope whenever no scope is passed in.
        /// </summary>
        private Scope scope;
        /// <summary>
        /// Unless reassigned, this is ShiftRestOfLine (8), not None, for instances built by either
        /// constructor.
        /// </summary>
        private ReplaceAdjustment adjustment = ReplaceAdjustment.ShiftRestOfLine;
        /// <summary>
        /// This starts at 1.2, and the setter stores any double without a range check.
        /// </summary>
        private double adjustmentNewLineSpacing = 1.2;
        /// <summary>
        /// Both side adjustments start at zero and accept any double, negative values included.
        /// </summary>
        private double rightAdjustment;
        private double leftAdjustment;
        /// <summary>
        /// This is false by default, since neither constructor sets it.
        /// </summary>
        private bool ignoreParagraphs;
        /// <summary>
        /// This stays unset until the Rectangle setter is called, since neither constructor assigns
        /// it.
        /// </summary>
        private Rectangle txtRectangle;
        /// <summary>
        /// This defaults to member zero, FontSizeAdjustment.None, unless the property is set.
        /// </summary>
        private FontSizeAdjustment fontTextAdjustment;
    }
}
