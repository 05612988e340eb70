namespace Aspose.Cells.Svg.Strategies
{
    /// <summary>
    /// Defines the <see cref="SvgTextPathPropertyProviderStrategy" />
    /// </summary>
    class SvgTextPathPropertyProviderStrategy : SvgTSpanPropertyProviderStrategy
    {
    }
}
