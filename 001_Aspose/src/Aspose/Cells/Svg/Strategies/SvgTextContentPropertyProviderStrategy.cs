/*
 * Supplies presentation attribute names for text elements. It is built on the basic strategy
 * rather than the graphics-element one, so clip-path, filter, mask and opacity are absent. Its
 * constructor adds thirty-one names. The TSpan strategy adds two more and the Text strategy adds
 * writing-mode; the TRef, TextPath and AltGlyph strategies inherit the TSpan list, and RawText
 * uses this one unchanged.
 */
namespace Aspose.Cells.Svg.Strategies
{
    /// <summary>
    /// Defines the <see cref="SvgTextContentPropertyProviderStrategy" />
    /// </summary>
    class SvgTextContentPropertyProviderStrategy : SvgBasicPropertyProviderStrategy
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SvgTextContentPropertyProviderStrategy"/> class.
        /// </summary>
        public SvgTextContentPropertyProviderStrategy() : base()
        {
            PresentationProperties.Add("color");
            PresentationProperties.Add("direction");
            PresentationProperties.Add("display");
            PresentationProperties.Add("fill");
            PresentationProperties.Add("fill-opacity");
            PresentationProperties.Add("fill-rule");
            PresentationProperties.Add("font-family");
            PresentationProperties.Add("font-size");
            PresentationProperties.Add("font-size-adjust");
            PresentationProperties.Add("font-stretch");
            PresentationProperties.Add("font-style");
            PresentationProperties.Add("font-variant");
            PresentationProperties.Add("font-weight");
            PresentationProperties.Add("glyph-orientation-horizontal");
            PresentationProperties.Add("glyph-orientation-vertical");
            PresentationProperties.Add("kerning");
            PresentationProperties.Add("letter-spacing");
            // These stroke names repeat the ones in SvgShapePropertyProviderStrategy. The two
            // lists are kept separately, so a change to one is not seen by the other.
            PresentationProperties.Add("stroke");
            PresentationProperties.Add("stroke-dasharray");
            PresentationProperties.Add("stroke-dashoffset");
            PresentationProperties.Add("stroke-linecap");
            PresentationProperties.Add("stroke-linejoin");
            PresentationProperties.Add("stroke-miterlimit");
            PresentationProperties.Add("stroke-opacity");
            PresentationProperties.Add("stroke-width");
            PresentationProperties.Add("text-anchor");
            PresentationProperties.Add("text-decoration");
            PresentationProperties.Add("unicode-bidi");
            PresentationProperties.Add("visibility");
            PresentationProperties.Add("word-spacing");
            // dominant-baseline comes after word-spacing, so the list is not in alphabetical
            // order.
            PresentationProperties.Add("dominant-baseline");
        }
    }
}
