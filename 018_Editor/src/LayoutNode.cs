using System.Diagnostics.CodeAnalysis;

using Aspose;

internal abstract class LayoutNode
{
    private readonly DocumentContext document;

    private LayoutNode parent;

    private LayoutNode next;

    private TextSpan span;

    public abstract override string ToString();

    protected LayoutNode(DocumentContext documentContext, LayoutNode parentNode)
    {
        document = documentContext;
        parent = parentNode;
    }
}
