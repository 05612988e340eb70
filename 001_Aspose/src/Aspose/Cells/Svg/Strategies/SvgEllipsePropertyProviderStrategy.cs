namespace Aspose.Cells.Svg.Strategies
{
    /// <summary>
    /// Defines the <see cref="SvgEllipsePropertyProviderStrategy" />
    /// </summary>
    class SvgEllipsePropertyProviderStrategy : SvgShapePropertyProviderStrategy
    {
    }
}
