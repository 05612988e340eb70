/*
 * Describes a text watermark by its text, font, foreground and background colors, alignment and
 * padding. Size is measured on every read by TextWatermarkContext.MeasureString from the text,
 * font and padding. CreateMatch hands the watermark to a TextWatermarkContext for placement.
 * Colors are stored without opacity; the inherited Opacity is applied only when they are read
 * through the WithOpacity helpers. Clone and SettingsEqual cover the same settings, plus whatever
 * the base class copies and compares.
 */
using System;

namespace GalnoRas.Watermark.Watermarks
{
    public partial class TextWatermark : Watermark
    {
        /// <summary>
        /// Used only when measuring in UpdatePadding, so the measured height leaves out any current
        /// padding.
        /// </summary>
        private static readonly Thickness ZeroPadding = new Thickness(0, 0, 0, 0);

        private string text;
        private Font font;
        private Color foregroundColor;
        private Color backgroundColor;
        private TextAlignment textAlignment;
        private Thickness padding;

        public string Text
        {
            get => text;
            set
            {
                ArgumentChecker.CheckNotNullOrEmpty(StringLookup.GetString(1145195239), value);
                text = value;
            }
        }

        public Font Font => font;

        public Color ForegroundColor
        {
            get => foregroundColor;
            set => foregroundColor = value;
        }

        public Color BackgroundColor
        {
            get => backgroundColor;
            set => backgroundColor = value;
        }

        public TextAlignment TextAlignment
        {
            get => textAlignment;
            set => textAlignment = value;
        }

        internal override bool IsImageBased => false;

        internal override bool HasContent => true;

        internal Color GetForegroundWithOpacity()
        {
            return ColorConverter.ApplyOpacity(foregroundColor, Opacity);
        }

        internal Color GetBackgroundWithOpacity()
        {
            return ColorConverter.ApplyOpacity(backgroundColor, Opacity);
        }

        /// <summary>
        /// Not cached, unlike the image size, so changes to the text or padding show up on the next
        /// read.
        /// </summary>
        internal override Size2D Size
        {
            get
            {
                return TextWatermarkContext.MeasureString(text, font, padding);
            }
        }

        public Thickness Padding => padding;

        internal override Watermark Clone()
        {
            // A new Font is built from family, size and style, so the copy does not share the font
            // instance. Padding, however, is assigned by reference, so both watermarks then share
            // one Thickness.
            var watermark = new TextWatermark(text, new Font(font.FamilyName, font.Size, font.Style));
            CopySettings(this, watermark);
            watermark.backgroundColor = backgroundColor;
            watermark.foregroundColor = foregroundColor;
            watermark.padding = padding;
            watermark.TextAlignment = TextAlignment;

            return watermark;
        }

        internal override bool SettingsEqual(Watermark other)
        {
            // The padding comparison uses Thickness.Equals, which compares the four sides value by
            // value.
            if (!(other is TextWatermark textWatermark) || !textWatermark.text.Equals(text)
                || !textWatermark.font.FamilyName.Equals(font.FamilyName) || !textWatermark.font.Size.Equals(font.Size)
                || !textWatermark.font.Style.Equals(font.Style) || !textWatermark.backgroundColor.Equals(backgroundColor)
                || !textWatermark.foregroundColor.Equals(foregroundColor) || !textWatermark.padding.Equals(padding)
                || !textWatermark.TextAlignment.Equals(TextAlignment))
            {
                return false;
            }

            return base.SettingsEqual(other);
        }

        internal override WatermarkPlacementBase CreateMatch(PageItemBase renderingContext)
        {
            return new TextWatermarkContext(this, renderingContext);
        }

        internal void UpdatePadding()
        {
            Size2D size = TextWatermarkContext.MeasureString(text, font, ZeroPadding);
            // Thickness takes left, right, top, bottom, so the third argument sets Top. For a
            // measured height of 100, padding becomes 11 on top and 0 on the other sides.
            padding = new Thickness(0, 0, 0.11 * size.GetHeight(), 0);
        }
    }
}
