/*
 * Appends color, fill and stroke names to the graphics-element list, so a shape strategy holds
 * that class's seven names followed by these twelve; path-like strategies then add marker names.
 */
namespace Aspose.Cells.Svg.Strategies
{
    /// <summary>
    /// Defines the <see cref="SvgShapePropertyProviderStrategy" />
    /// </summary>
    class SvgShapePropertyProviderStrategy : SvgGraphicsElementPropertyProviderStrategy
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SvgShapePropertyProviderStrategy"/> class.
        /// </summary>
        public SvgShapePropertyProviderStrategy() : base()
        {
            // The text-content strategy lists these names separately and does not inherit from
            // this class, so edits here do not reach it.
            PresentationProperties.Add("color");
            PresentationProperties.Add("fill");
            PresentationProperties.Add("fill-opacity");
            PresentationProperties.Add("fill-rule");
            PresentationProperties.Add("stroke");
            PresentationProperties.Add("stroke-dasharray");
            PresentationProperties.Add("stroke-dashoffset");
            PresentationProperties.Add("stroke-linecap");
            PresentationProperties.Add("stroke-linejoin");
            PresentationProperties.Add("stroke-miterlimit");
            PresentationProperties.Add("stroke-opacity");
            PresentationProperties.Add("stroke-width");
        }
    }
}
