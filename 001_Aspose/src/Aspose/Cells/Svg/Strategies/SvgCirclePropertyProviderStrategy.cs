namespace Aspose.Cells.Svg.Strategies
{
    /// <summary>
    /// Defines the <see cref="SvgCirclePropertyProviderStrategy" />
    /// </summary>
    class SvgCirclePropertyProviderStrategy : SvgShapePropertyProviderStrategy
    {
    }
}
