namespace Aspose.Cells.Svg.Strategies
{
    /// <summary>
    /// Defines the <see cref="SvgRectPropertyProviderStrategy" />
    /// </summary>
    class SvgRectPropertyProviderStrategy : SvgShapePropertyProviderStrategy
    {
    }
}
