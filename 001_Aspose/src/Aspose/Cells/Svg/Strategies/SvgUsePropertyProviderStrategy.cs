namespace Aspose.Cells.Svg.Strategies
{
    /// <summary>
    /// Defines the <see cref="SvgUsePropertyProviderStrategy" />
    /// </summary>
    class SvgUsePropertyProviderStrategy : SvgGraphicsElementPropertyProviderStrategy
    {
    }
}
