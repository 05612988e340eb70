/// <summary>
/// Removes text nodes that only hold element content whitespace.
/// </summary>
internal sealed class WhitespaceNodeFilter : NodeRemovalVisitor
{
    /// <summary>
    /// Non-text nodes are kept. Element content whitespace is removed unless its parent is a
    /// ClipElement, SvgTextPath or DocumentType2; a parentless whitespace node is removed.
    /// </summary>
    public override FilterResult Resolve(Node4 node)
    {
        TextNode5 text = node as TextNode5;
        if (text == null)
        {
            return FilterResult.Keep;
        }

        if (node.ParentElement == null
            || !(node.ParentElement is ClipElement) && !(node.ParentElement is SvgTextPath) && !(node.ParentElement is DocumentType2))
        {
            if (text.IsElementContentWhitespace)
            {
                return FilterResult.Remove;
            }
        }

        return FilterResult.Keep;
    }
}
