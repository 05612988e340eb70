/*
 * Holds the settings for a text replacement: which matches to replace, how the line around the new
 * text is adjusted, spacing and margin values, and a paragraph flag. Each constructor sets only
 * one of scope or adjustment. The other keeps its field default and can still be changed through
 * its property.
 */
using System;

namespace DraneZo.Text
{
    public sealed class TextReplaceOptions : TextOptions
    {
        private TextReplaceOptions.Scope scope;
        /// <summary>
        /// Starts as ShiftRestOfLine. Only the adjustment constructor changes it, so an object
        /// built with the scope constructor keeps this value.
        /// </summary>
        private TextReplaceOptions.ReplaceAdjustment adjustment = TextReplaceOptions.ReplaceAdjustment.ShiftRestOfLine;
        private double adjustmentNewLineSpacing = 1.2;
        private double rightAdjustment;
        private double leftAdjustment;
        private bool ignoreParagraphs;

        public TextReplaceOptions(TextReplaceOptions.Scope scope) => this.scope = scope;

        public TextReplaceOptions(TextReplaceOptions.ReplaceAdjustment adjustment) => this.adjustment = adjustment;

        public TextReplaceOptions.Scope ReplaceScope
        {
            get => this.scope;
            set => this.scope = value;
        }

        public TextReplaceOptions.ReplaceAdjustment ReplaceAdjustmentAction
        {
            get => this.adjustment;
            set => this.adjustment = value;
        }

        public double AdjustmentNewLineSpacing
        {
            get => this.adjustmentNewLineSpacing;
            set => this.adjustmentNewLineSpacing = value;
        }

        public double RightAdjustment
        {
            get => this.rightAdjustment;
            set => this.rightAdjustment = value;
        }

        public double LeftAdjustment
        {
            get => this.leftAdjustment;
            set => this.leftAdjustment = value;
        }

        public bool IgnoreParagraphs
        {
            get => this.ignoreParagraphs;
            set => this.ignoreParagraphs = value;
        }

        /// <summary>
        /// Each value is a separate bit, so values can be combined. For example, AdjustSpaceWidth |
        /// ShiftRestOfLine is 9, and None (0) sets no bit.
        /// </summary>
        [Flags]
        public enum ReplaceAdjustment
        {
            None = 0,
            AdjustSpaceWidth = 1,
            WholeWordsHyphenation = 2,
            IsFormFillingMode = 4,
            ShiftRestOfLine = 8,
        }

        /// <summary>
        /// REPLACE_FIRST has the value 0, so an object built with the adjustment constructor gets
        /// this scope by default.
        /// </summary>
        public enum Scope
        {
            REPLACE_FIRST,
            REPLACE_ALL,
        }
    }
}
