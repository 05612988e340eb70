/// <summary>
/// Gives alignment, viewport and palette. TryResolve follows the Try pattern: it returns a bool and
/// hands back font metrics through its out parameter.
/// </summary>
internal interface IRenderContext2
{
    AlignmentCode GetAlignment();
    ybb GetViewport();
    jmn GetPalette();
    bool TryResolve(ICompressionProvider provider, IShapeFactory factory, int index, IRenderContext4 context, out IFontMetrics metrics);
}
