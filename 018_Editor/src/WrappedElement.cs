/// <summary>
/// Styled node that owns an element group, built from the node cast to IElementGroupSource, or null
/// if the cast fails.
/// </summary>
internal sealed class WrappedElement : StyledNodeBase, IGroupContainer
{
    private readonly ElementGroup elementGroup;

    internal WrappedElement(ShapeContext context, NodeBase node) : base(context, node)
    {
        elementGroup = new ElementGroup(this, node as IElementGroupSource);
    }
}
