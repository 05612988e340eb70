namespace Aspose.Cells.Svg.Strategies
{
    /// <summary>
    /// Defines the <see cref="SvgPathPropertyProviderStrategy" />
    /// </summary>
    class SvgPathPropertyProviderStrategy : SvgShapePropertyProviderStrategy
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SvgPathPropertyProviderStrategy"/> class.
        /// </summary>
        public SvgPathPropertyProviderStrategy() : base()
        {
            // Marker attributes: line, polyline and polygon inherit them, while rect, circle and
            // ellipse do not.
            this.PresentationProperties.Add("marker-end");
            this.PresentationProperties.Add("marker-mid");
            this.PresentationProperties.Add("marker-start");
        }
    }
}
