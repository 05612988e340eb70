namespace Aspose.Cells.Svg.Strategies
{
    /// <summary>
    /// Defines the <see cref="SvgTRefPropertyProviderStrategy" />
    /// </summary>
    class SvgTRefPropertyProviderStrategy : SvgTSpanPropertyProviderStrategy
    {
    }
}
