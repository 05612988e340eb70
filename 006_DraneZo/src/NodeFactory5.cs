/// <summary>
/// Creates PdfDocumentContext nodes; the shorter overloads fill in the default NodeType, an empty
/// name and, when none is given, IScheduler.ccbn as scheduler, then delegate to the full overload.
/// </summary>
internal sealed class NodeFactory5 : NodeFactoryBase
{
    public ContextBase CreateNode(SourceSpan2 container)
    {
        return this.CreateNode(default(NodeType), string.Empty, container, IScheduler.ccbn);
    }

    public ContextBase CreateNode(SourceSpan2 container, IScheduler scheduler)
    {
        return this.CreateNode(default(NodeType), string.Empty, container, scheduler);
    }

    public ContextBase CreateNode(NodeType op, string name, SourceSpan2 container, IScheduler scheduler)
    {
        return new PdfDocumentContext(op, name, container, scheduler);
    }
}
