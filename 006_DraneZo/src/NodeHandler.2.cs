/// <summary>
/// Exposes a NodeItem to script with two read-only properties: the node name, passed to ToValue as
/// is, and the node type, boxed to object before conversion.
/// </summary>
internal sealed class NodeHandler : BindingBase<NodeItem>
{
    public override string GetTypeName()
    {
        return StringTable.Get(-74624307);
    }

    public override string GetBaseTypeName()
    {
        return StringTable.Get(-74797221);
    }

    protected override void RegisterElementProperties(BindingContext<NodeItem>.PropertyBuilder builder)
    {
        builder.AddProperty(StringTable.Get(-74797419), ValueKind.ReadOnly, this.GetNodeName, null);
        builder.AddProperty(StringTable.Get(-74797372), ValueKind.ReadOnly, GetNodeType, null);
    }

    private BindingValue GetNodeName(NodeItem node)
    {
        return this.ToValue(node.NodeName);
    }

    private BindingValue GetNodeType(NodeItem node)
    {
        return this.ToValue((object)node.NodeType);
    }
}
