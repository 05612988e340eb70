/// <summary>
/// Exposes two read-only DomNode properties, its name and its type, under string-table names; the
/// null setters leave them without a write path.
/// </summary>
internal sealed class NodeInfoMap : BindingBase<DomNode>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string ElementName()
	{
		return StringTable.xmn(-74797538);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string NamespaceUri()
	{
		return StringTable.xmn(-74859588);
	}

	protected override void MapProperties(BindingContext<DomNode>.PropertyBuilder builder)
	{
		builder.fazh(StringTable.xmn(-74797419), ValueKind.ReadOnly, GetNodeName, null);
		builder.fazh(StringTable.xmn(-74797372), ValueKind.ReadOnly, GetNodeType, null);
	}

	private BindingValue GetNodeName(DomNode node)
	{
		return fazb(node.NodeName);
	}

	private BindingValue GetNodeType(DomNode node)
	{
		// NodeType is boxed to object before it reaches fazb, unlike the string NodeName.
		return fazb((object)node.NodeType);
	}
}
