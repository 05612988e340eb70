/// <summary>
/// Graphics node that exposes its style context, its hierarchical content and a bpz layout.
/// </summary>
internal interface IElement : IGraphicsNode, IDocumentNode, INodeBase
{
    IGraphicsContext3 GetStyle2();
    IHierarchyNode GetContent();
    bpz GetLayout2();
}
