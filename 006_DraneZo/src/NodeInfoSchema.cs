/// <summary>
/// Exposes a NodeInfo's name and type as two read-only properties, converted with ToCssValue on
/// each read.
/// </summary>
internal sealed class NodeInfoSchema : StylePropertyGroupBase<NodeInfo>
{
	public override string GetElementName()
	{
		return ResourceStrings.Get(990690891);
	}

	public override string GetElementNamespace()
	{
		return ResourceStrings.Get(990599669);
	}

	/// <summary>
	/// These names use the same resource IDs as the GetNodeName and GetNodeType bindings in
	/// DomNodeSchema.
	/// </summary>
	protected override void DefineAttributes(PropertyCollectionBase<NodeInfo>.PropertyRegistrar registrar)
	{
		registrar.AddProperty(ResourceStrings.Get(990599227), ValueKind.ReadOnly, GetNodeName, null);
		registrar.AddProperty(ResourceStrings.Get(990599274), ValueKind.ReadOnly, GetNodeType, null);
	}

	private CssValue GetNodeName(NodeInfo node)
	{
		return ToCssValue(node.NodeName);
	}

	private CssValue GetNodeType(NodeInfo node)
	{
		return ToCssValue(node.NodeType);
	}
}
