/*
 * Holds a flat copy of a library TextState's font, size, alignment, sub/superscript, underline,
 * strikeout, line spacing and colors, and keeps the source object for later retrieval. The copying
 * constructor fills every property at once. It maps horizontal alignment through SetAlignment and
 * replaces missing colors with defaults. The parameterless constructor leaves every property at
 * its type default and the wrapped state null.
 */
using System.Drawing;
using DraneZo.Text;

namespace GalnoRas.Comparison.Pdf.Settings
{
    using System;

    internal class ComparisonTextState : ContainerBase, CellStyleBase2
    {
        private readonly DraneZo.Text.TextState _textState;

        /// <summary>
        /// Leaves _textState null, so GetAsposeObject returns null for instances built this way.
        /// </summary>
        internal ComparisonTextState()
        {
        }

        internal ComparisonTextState(DraneZo.Text.TextState state)
        {
            _textState = state;
            FontName = state.Font.FontName;
            FontSize = state.FontSize;
            Alignment = SetAlignment(state.HorizontalAlignment);
            // Hyperlink data is not read from the state: every copied instance starts as a
            // non-hyperlink with an empty URL.
            IsHyperlink = false;
            HyperlinkUrl = "";
            Subscript = state.Subscript;
            Superscript = state.Superscript;
            Underline = state.Underline;
            Strikeout = state.StrikeOut;
            LineSpacing = state.LineSpacing;

            // A missing background becomes the default Color (Color.Empty), while a missing
            // foreground becomes opaque black, alpha 255 with zero RGB.
            if (state.BackgroundColor == null) BackgroundColor = new Color();
            else BackgroundColor = state.BackgroundColor.ToRgb();
            if (state.ForegroundColor == null)
                ForegroundColor = Color.FromArgb(255, 0, 0, 0);
            else
                ForegroundColor = state.ForegroundColor.ToRgb();
        }

        public Color BackgroundColor { get; set; }

        public Color ForegroundColor { get; set; }

        public string FontName { get; set; }

        public float FontSize { get; set; }

        public bool IsHyperlink { get; set; }

        public bool Subscript { get; set; }

        public bool Superscript { get; set; }

        public bool Underline { get; set; }

        public bool Strikeout { get; set; }

        public string HyperlinkUrl { get; set; }

        public float LineSpacing { get; set; }

        public TextAlignment Alignment { get; set; }

        /// <summary>
        /// Left and any value not listed fall through to ALIGN_LEFT; for example, Center gives
        /// ALIGN_CENTER and Justify gives ALIGN_JUSTIFY.
        /// </summary>
        private static TextAlignment SetAlignment(
            DraneZo.HorizontalAlignment horizontalAlignment)
        {
            var alignment = TextAlignment.ALIGN_LEFT;

            switch (horizontalAlignment)
            {
                case DraneZo.HorizontalAlignment.Right:
                    alignment = TextAlignment.ALIGN_RIGHT;
                    break;
                case DraneZo.HorizontalAlignment.Center:
                    alignment = TextAlignment.ALIGN_CENTER;
                    break;
                case DraneZo.HorizontalAlignment.Justify:
                    alignment = TextAlignment.ALIGN_JUSTIFY;
                    break;
                case DraneZo.HorizontalAlignment.FullJustify:
                    alignment = TextAlignment.ALIGN_FULL_JUSTIFY;
                    break;
            }

            return alignment;
        }

        /// <summary>
        /// Returns the same TextState reference that was passed to the copying constructor.
        /// </summary>
        public DraneZo.Text.TextState GetAsposeObject()
        {
            return _textState;
        }
    }
}
