/// <summary>
/// Paints one LayoutElement, given an IEdgeTracker.
/// </summary>
internal interface IElementPainter
{
    void PaintElement(LayoutElement element, IEdgeTracker tracker);
}
