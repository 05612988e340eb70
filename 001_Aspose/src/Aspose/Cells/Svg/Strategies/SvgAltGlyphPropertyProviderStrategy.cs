namespace Aspose.Cells.Svg.Strategies
{
    /// <summary>
    /// Defines the <see cref="SvgAltGlyphPropertyProviderStrategy" />
    /// </summary>
    class SvgAltGlyphPropertyProviderStrategy : SvgTSpanPropertyProviderStrategy
    {
    }
}
