namespace Aspose.Cells.Svg.Strategies
{
    /// <summary>
    /// Defines the <see cref="SvgGraphicsElementPropertyProviderStrategy" />
    /// </summary>
    class SvgGraphicsElementPropertyProviderStrategy : SvgBasicPropertyProviderStrategy
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SvgGraphicsElementPropertyProviderStrategy"/> class.
        /// </summary>
        public SvgGraphicsElementPropertyProviderStrategy() : base()
        {
            // Attributes shared by every graphics element. Shapes, paths and use inherit them;
            // text content and stop do not.
            PresentationProperties.Add("clip-path");
            PresentationProperties.Add("color-interpolation");
            PresentationProperties.Add("color-rendering");
            PresentationProperties.Add("cursor");
            PresentationProperties.Add("filter");
            PresentationProperties.Add("mask");
            PresentationProperties.Add("opacity");
        }
    }
}
