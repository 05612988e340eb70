/// <summary>
/// Combines the outline, DOM and extended node contracts and adds foreground and background spans
/// and layout info.
/// </summary>
internal interface ILayoutNode : IOutlineNode, IDomNode, IExtendedNode
{
    ITextSpan GetForeground();
    ITextSpan GetBackground();
    IntegerOperand GetLayoutInfo();
}
