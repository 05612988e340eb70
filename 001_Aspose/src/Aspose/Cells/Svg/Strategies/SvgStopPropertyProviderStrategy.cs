using Aspose.Cells.Drawing;

namespace Aspose.Cells.Svg.Strategies
{
    /// <summary>
    /// Defines the <see cref="SvgStopPropertyProviderStrategy" />
    /// </summary>
    class SvgStopPropertyProviderStrategy : SvgBasicPropertyProviderStrategy
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SvgStopPropertyProviderStrategy"/> class.
        /// </summary>
        public SvgStopPropertyProviderStrategy() : base()
        {
            // Gradient-stop attributes only. Stop derives from the basic strategy, so it gets none
            // of the graphics-element attributes.
            PresentationProperties.Add("offset");
            PresentationProperties.Add("stop-color");
            PresentationProperties.Add("stop-opacity");
        }
    }
}
