namespace Aspose.Cells.Svg.Strategies
{
    /// <summary>
    /// Defines the <see cref="SvgTextPropertyProviderStrategy" />
    /// </summary>
    class SvgTextPropertyProviderStrategy : SvgTextContentPropertyProviderStrategy
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SvgTextPropertyProviderStrategy"/> class.
        /// </summary>
        public SvgTextPropertyProviderStrategy() : base()
        {
            // Only text gets writing-mode; tspan and its subclasses derive from text content, so
            // they lack it.
            PresentationProperties.Add("writing-mode");
        }
    }
}
