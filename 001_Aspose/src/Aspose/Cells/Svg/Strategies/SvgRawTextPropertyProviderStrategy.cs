namespace Aspose.Cells.Svg.Strategies
{
    /// <summary>
    /// Defines the <see cref="SvgRawTextPropertyProviderStrategy" />
    /// </summary>
    class SvgRawTextPropertyProviderStrategy : SvgTextContentPropertyProviderStrategy
    {
    }
}
