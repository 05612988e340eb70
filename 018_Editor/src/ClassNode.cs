/// <summary>
/// Implements IGroupContainer and adds no state; its constructor only passes the document and
/// initial node to StyledNodeBase.
/// </summary>
internal sealed class ClassNode : StyledNodeBase, IGroupContainer
{
    public ClassNode(ShapeContext document, NodeBase initial)
        : base(document, initial)
    {
    }
}
