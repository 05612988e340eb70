/// <summary>
/// Adapts a WrapperNode2 as a NodeResolver: exposes it as Properties, always reports unmodified,
/// and Reset does nothing.
/// </summary>
internal sealed class WrappedShapeNode : NodeResolver
{
    private WrapperNode2 node;
    internal WrappedShapeNode(WrapperNode2 node)
    {
        this.node = node;
    }
    
    internal override IPropertyList Properties =>
        node;
    
    internal override bool IsModified() =>
        false;
    
    internal override void Reset()
    {}
}
