namespace Aspose.Cells.Svg.Strategies
{
    /// <summary>
    /// Defines the <see cref="SvgLinePropertyProviderStrategy" />
    /// </summary>
    class SvgLinePropertyProviderStrategy : SvgPathPropertyProviderStrategy
    {
    }
}
