/// <summary>
/// Implements IGroupContainer and adds no state; its constructor only passes both arguments to
/// StyledNodeBase.
/// </summary>
internal sealed class KeyedNode : StyledNodeBase, IGroupContainer
{
    public KeyedNode(ShapeContext document, NodeBase initial)
        : base(document, initial)
    {
    }
}
