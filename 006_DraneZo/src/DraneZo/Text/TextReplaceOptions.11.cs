using System;
using System.Collections.Generic;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents options that should be specified when replacing text with <see cref="TextFragmentAbsorber"/>.
    /// </summary>
    public sealed class TextReplaceOptions : TextOptions
    {
        /// <summary>
        /// Defines scope of the replace operation.
        /// </summary>
        public enum Scope
        { 
            /// <summary>
            /// Replaces the first entry of specified text.
            /// </summary>
            REPLACE_FIRST,
            /// <summary>
            /// Replaces all the entries of specified text on the page (or portion of page, see <see cref="DraneZo.Text.TextFragmentAbsorber.Rectangle"/>)
            /// </summary>
            REPLACE_ALL
        }

        /// <summary>
        /// Defines additional optional actions during replace operation.
        /// </summary>
        [Flags]
        public enum ReplaceAdjustment
        {
            /// <summary>
            /// No adjustments are performed
            /// </summary>
            None = 0,
            /// <summary>
            /// If you set Explicit List mode, and if new text which is used for replacement includes space character,
            /// the space width will be adjusted to make replaced text fit into its initial size.
            /// </summary>
            AdjustSpaceWidth = 0x01,
            /// <summary>
            /// If replace handler deals with text which is represented by whole single word, it can add a hyphen sign
            /// if replaced text is wider than a text which was replaced.
            /// </summary>
            WholeWordsHyphenation = 0x02,
            /// <summary>
            /// Perform adjustment in so called form filling mode. In this mode text is analyzed as single word
            /// and text which doesn't fit available space is replaced with "..." ("two latin chars + rectangular dots" char
            /// actually). Even if new text was supposed to be longer than rectangle in which text should be placed,
            /// it will be replaced with "..." placeholder. If new text has enough space to becode separated into 2 strings
            /// strings will be aligned to justified and text alignment will be ignored.
            /// </summary>
            IsFormFillingMode = 0x04,
            /// <summary>
            /// If replaced string is longer the available space, the following string fragments are shifted to right
            /// automatically.
            /// </summary>
            ShiftRestOfLine = 0x08,
        }

        /// <summary>
        /// Defaults to REPLACE_FIRST, the first enum member, when the instance is built from a
        /// ReplaceAdjustment, since that constructor never sets the scope.
        /// </summary>
        private Scope _scope;
        /// <summary>
        /// Both borders start at 0 and are stored without any check, so a left border greater than
        /// the right one, a negative value or NaN is kept as given.
        /// </summary>
        private double _rightAdjustment;
        private double _leftAdjustment;
        private bool _ignoreParagraphs;
        /// <summary>
        /// Default kept by the Scope constructor. ReplaceAdjustment is a flags enum, so actions can
        /// be combined; AdjustSpaceWidth | ShiftRestOfLine gives 0x09.
        /// </summary>
        private ReplaceAdjustment _adjustmentEnum = ReplaceAdjustment.ShiftRestOfLine;
        /// <summary>
        /// A factor relative to font height rather than an absolute distance; no range check is
        /// made, so 0 or a negative value is stored unchanged.
        /// </summary>
        private double _adjustmentNewLineSpacing = 1.2;

        /// <summary>
        /// Initializes an instance of <see cref="TextReplaceOptions"/> class, specifies scope of the replace operation.
        /// </summary>
        /// <param name="scope">Defines scope of the replace operation.</param>
        public TextReplaceOptions(Scope scope)
        {
            // Adjustment stays ShiftRestOfLine, line spacing 1.2 and both borders 0.
            this._scope = scope;
        }

        /// <summary>
        /// Initializes an instance of <see cref="TextReplaceOptions"/> class, replace options.
        /// </summary>
        /// <param name="adjustment">Defines additional optional actions during replace operation</param>
        public TextReplaceOptions(ReplaceAdjustment adjustment)
        {
            // Replaces the ShiftRestOfLine default entirely, so passing None leaves no adjustment
            // at all; the scope stays REPLACE_FIRST.
            this._adjustmentEnum = adjustment;
        }

        /// <summary>
        /// Gets or sets the replace scope.
        /// </summary>
        /// <value>The replace scope.</value>
        public Scope ReplaceScope
        {
            get { return this._scope; }
            set { this._scope = value; }
        }

        /// <summary>
        /// Gets or sets the additional optional actions during replace operation.
        /// </summary>
        /// <value>The replace optional actions.</value>
        public ReplaceAdjustment ReplaceAdjustmentAction
        {
            get { return _adjustmentEnum; }
            // Overwrites the whole flag set; to add one action, OR it with the current value
            // instead of assigning it alone.
            set { _adjustmentEnum = value; }
        }

        /// <summary>
        /// Additional space between lines. Will be multiplied by font height to calculate actual
        /// value. Set 0 for adjacent lines. Default value is 1.2 (120% of font size).
        /// </summary>
        public double AdjustmentNewLineSpacing
        {
            get { return _adjustmentNewLineSpacing; }
            set { _adjustmentNewLineSpacing = value; }
        }

        /// <summary>
        /// Right border of the area to replace text. If specified, the replaceable text will be
        /// placed in the limited area. Right adjustment might be used in combination with left border
        /// to wrap the text, skipping existing characters.
        /// </summary>
        public double RightAdjustment
        {
            get { return _rightAdjustment; }
            set { _rightAdjustment = value; }
        }

        /// <summary>
        /// Left border of area to replace text. Replaceable text will be placed in the limited area.
        /// Left Adjustment might be used in combination with right border to wrap the text, skipping existing characters.
        /// </summary>
        public double LeftAdjustment
        {
            get { return _leftAdjustment; }
            set { _leftAdjustment = value; }
        }

        /// <summary>
        /// Specifies whether text of this TextFragment is part of a paragraph.
        /// Sometimes we need setting this property to true to use adjustment when TextRecognitionMode 
        /// is GatherSequences and there are multiply TextFragments with only one TextSegment.
        /// </summary>
        public bool IgnoreParagraphs
        {
            get { return _ignoreParagraphs; }
            set { _ignoreParagraphs = value; }
        }
    }
}
