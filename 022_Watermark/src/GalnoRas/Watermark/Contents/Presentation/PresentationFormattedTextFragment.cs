/*
 * Wraps one Aspose text portion as a formatted text fragment. The constructor reads the portion's
 * effective formatting once and derives the font from it. Text and hyperlinks are read or changed
 * on the live portion, while the font and colors come from that snapshot and the border color
 * given at construction.
 */
using Aspose.Slides;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Watermarks;
using DrawingColor = System.Drawing.Color;

namespace GalnoRas.Watermark.Contents.Presentation
{
    /// <summary>
    /// Base text fragment class for PowerPoint document format.
    /// </summary>
    public class PresentationFormattedTextFragment : FormattedTextFragment, IPresentationHyperlinkContainer
    {
        /// <summary>
        /// Effective formatting resolves values inherited from paragraph, shape and master styles.
        /// It is taken once, so later formatting changes are not reflected in Font or
        /// ForegroundColor.
        /// </summary>
        private readonly IPortionFormatEffectiveData portionFormat;
        private readonly Watermarks.Color border;
        private readonly Font font;

        internal PresentationFormattedTextFragment(IPortion portion, DrawingColor borderColor)
            : base()
        {
            Portion = portion;
            border = ColorConverter.ToEntity(borderColor);
            portionFormat = portion.PortionFormat.GetEffective();
            // Underline and strikethrough are collapsed to flags: any type other than None counts
            // as set.
            font = FontFactory.CreateFont(
                portionFormat.LatinFont.FontName,
                portionFormat.FontHeight,
                portionFormat.FontBold,
                portionFormat.FontItalic,
                portionFormat.FontUnderline != TextUnderlineType.None,
                portionFormat.StrikethroughType != TextStrikethroughType.None);
        }

        /// <summary>
        /// Gets original text fragment content.
        /// </summary>
        public override string Text
        {
            get { return Portion.Text; }
        }

        /// <summary>
        /// Gets <see cref="GalnoRas.Watermark.Watermarks.Font" /> of the fragment.
        /// </summary>
        public override Font Font { get { return font; } }

        /// <summary>
        /// Gets <see cref="GalnoRas.Watermark.Watermarks.Color" /> of the fragment.
        /// </summary>
        public override Watermarks.Color ForegroundColor
        {
            get
            {
                // Only a solid fill yields a color; gradient, pattern, picture or no fill all
                // return Color.Empty.
                if (portionFormat.FillFormat.FillType == FillType.Solid)
                    return ColorConverter.ToEntity(portionFormat.FillFormat.SolidFillColor);
                else
                    return Watermarks.Color.Empty;
            }
        }

        /// <summary>
        /// Gets <see cref="GalnoRas.Watermark.Watermarks.Color" /> of the border of the fragment.
        /// </summary>
        public override Watermarks.Color BackgroundColor
        {
            // Returns the border color passed to the constructor, converted to the library's color
            // type.
            get { return border; }
        }

        public string GetHyperlink(PresentationHyperlinkActionType actionType)
        {
            return Portion.PortionFormat.GetHyperlink(actionType);
        }

        /// <summary>
        /// Writes directly to the portion's formatting, so the change is visible to a later
        /// GetHyperlink call.
        /// </summary>
        public void SetHyperlink(PresentationHyperlinkActionType actionType, string url)
        {
            Portion.PortionFormat.SetHyperlink(url, actionType);
        }

        internal IPortion Portion { get; private set; }
    }
}
