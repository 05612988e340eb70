/// <summary>
/// A sealed IChild node that passes its context and node unchanged to ValidatedNodeBase.
/// </summary>
internal sealed class ElementContainer : ValidatedNodeBase, IChild
{
    public ElementContainer(ShapeContext context, NodeBase node)
        : base(context, node)
    {
    }
}
