namespace Aspose.Cells.Svg.Strategies
{
    /// <summary>
    /// Defines the <see cref="SvgPolygonPropertyProviderStrategy" />
    /// </summary>
    class SvgPolygonPropertyProviderStrategy : SvgPathPropertyProviderStrategy
    {
    }
}
