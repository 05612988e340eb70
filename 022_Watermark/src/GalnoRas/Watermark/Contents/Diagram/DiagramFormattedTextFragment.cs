using GalnoRas.Watermark.Search;

namespace GalnoRas.Watermark.Contents.Diagram
{
    /// <summary>
    /// Represents diagram specific formatted text fragment. Is always read-only.
    /// </summary>
    public class DiagramFormattedTextFragment : FormattedTextFragment
    {
        private readonly Watermarks.Color foregroundColor;
        private readonly Watermarks.Font font;
        private readonly Watermarks.Color backgroundColor;
        private Aspose.Diagram.Txt txt;

        #region Explicit properties

        internal Aspose.Diagram.Txt GetTxt()
        {
            return txt;
        }

        private void SetTxt(Aspose.Diagram.Txt value)
        {
            txt = value;
        }

        #endregion

        /// <summary>
        /// Formatting is read once here and kept in readonly fields; only the text is read from the
        /// Txt on each access.
        /// </summary>
        internal DiagramFormattedTextFragment(Aspose.Diagram.Txt txt, WatermarkStyle currTxtExMt)
        {
            SetTxt(txt);

            string fontName = currTxtExMt.GetFontFamilyName();
            // A style without a size falls back to 1.
            float fontSize = currTxtExMt.GetFontSize() ?? 1;

            bool isBold = currTxtExMt.GetBold() ?? false;
            bool isItalic = currTxtExMt.GetItalic() ?? false;
            bool isUnderline = currTxtExMt.GetUnderline() ?? false;
            // Double strikethrough is reported as ordinary strikethrough.
            bool isStrikethrough = (currTxtExMt.GetStrikethrough() ?? false) || (currTxtExMt.GetDoubleStrikethrough() ?? false);

            this.font = FontFactory.GetFontFromExtendedParams(fontName, fontSize, isBold, isItalic, isUnderline, isStrikethrough);
            // Missing colours become Color.Empty.
            this.foregroundColor = currTxtExMt.GetForegroundColor() ?? GalnoRas.Watermark.Watermarks.Color.Empty;
            this.backgroundColor = currTxtExMt.GetBackgroundColor() ?? GalnoRas.Watermark.Watermarks.Color.Empty;
        }

        /// <summary>
        /// Gets text value of current fragment.
        /// </summary>
        public override string Text
        {
            // Read live, so it reflects later changes to the underlying Txt, unlike the font and
            // colours.
            get { return GetTxt().Value; }
        }
        
        /// <summary>
        /// Gets font of the current formatted text fragment.
        /// </summary>
        public override Watermarks.Font Font
        {
            get { return font; }
        }

        /// <summary>
        /// Gets foreground color of the current formatted text fragment.
        /// </summary>
        public override Watermarks.Color ForegroundColor
        {
            get { return foregroundColor; }
        }

        /// <summary>
        /// Gets background color of the current formatted text fragment.
        /// </summary>
        public override Watermarks.Color BackgroundColor
        {
            get { return backgroundColor; }
        }
    }
}
