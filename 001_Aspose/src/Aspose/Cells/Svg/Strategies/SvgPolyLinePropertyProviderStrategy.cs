namespace Aspose.Cells.Svg.Strategies
{
    /// <summary>
    /// Defines the <see cref="SvgPolyLinePropertyProviderStrategy" />
    /// </summary>
    class SvgPolyLinePropertyProviderStrategy : SvgPathPropertyProviderStrategy
    {
    }
}
