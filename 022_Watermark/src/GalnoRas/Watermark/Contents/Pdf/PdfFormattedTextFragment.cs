using DraneZo.Text;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Watermarks;

namespace GalnoRas.Watermark.Contents.Pdf
{
    /// <summary>
    /// Represents a PDF document formatted text fragment.
    /// <see cref="DraneZo.Text.TextSegment" />
    /// </summary>
    public class PdfFormattedTextFragment : FormattedTextFragment
    {
        #region Fields

        /// <summary>
        /// Captured from the inner segment in the constructor and never reassigned.
        /// </summary>
        readonly Watermarks.Font font;
        TextFragment textFragment;
        TextSegment textSegment;

        #endregion

        #region Properties

        /// <summary>
        /// Gets a text fragment text.
        /// <see cref="DraneZo.Text.TextSegment.Text" />
        /// </summary>
        public override string Text
        {
            get { return GetInnerSegment().Text; }
        }

        /// <summary>
        /// Gets a text fragment font.
        /// <see cref="DraneZo.Text.TextState.Font" />
        /// </summary>
        public override Watermarks.Font Font
        {
            get { return font; }
        }

        /// <summary>
        /// Gets a foreground color used to draw the text fragment.
        /// <see cref="DraneZo.Text.TextState.ForegroundColor" />
        /// </summary>
        public override Watermarks.Color ForegroundColor
        {
            get { return GetInnerSegment().TextState.ForegroundColor.ToWatermarkColor(); }
        }

        /// <summary>
        /// Gets a background color used to draw the text fragment.
        /// <see cref="DraneZo.Text.TextState.BackgroundColor" />
        /// </summary>
        public override Watermarks.Color BackgroundColor
        {
            get { return GetInnerSegment().TextState.BackgroundColor.ToWatermarkColor(); }
        }

        internal TextFragment GetParentFragment()
        {
            return textFragment;
        }

        void SetParentFragment(TextFragment textFragment)
        {
            this.textFragment = textFragment;
        }

        internal TextSegment GetInnerSegment()
        {
            return textSegment;
        }

        internal void SetInnerSegment(TextSegment textSegment)
        {
            this.textSegment = textSegment;
        }
        #endregion

        #region Constructors

        internal PdfFormattedTextFragment(TextFragment textFragment, TextSegment textSegment)
        {
            SetParentFragment(textFragment);
            SetInnerSegment(textSegment);
            // The font is captured once at construction. Text and colours read the segment live,
            // so later font changes on the segment are not reflected here. All four flags are
            // passed as false.
            font = FontFactory.Create(textSegment.TextState.Font.FontName, textSegment.TextState.FontSize, false, false, false, false);
        }
        #endregion
    }
}
