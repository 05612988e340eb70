namespace Aspose.Cells.Svg.Strategies
{
    /// <summary>
    /// Defines the <see cref="SvgTSpanPropertyProviderStrategy" />
    /// </summary>
    class SvgTSpanPropertyProviderStrategy : SvgTextContentPropertyProviderStrategy
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SvgTSpanPropertyProviderStrategy"/> class.
        /// </summary>
        public SvgTSpanPropertyProviderStrategy() : base()
        {
            // Baseline attributes for tspan, shared by tref, textPath and altGlyph but not by text
            // or rawText.
            PresentationProperties.Add("alignment-baseline");
            PresentationProperties.Add("baseline-shift");
        }
    }
}
