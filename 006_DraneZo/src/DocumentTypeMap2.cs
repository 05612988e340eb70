/// <summary>
/// Exposes six properties of a knl object as read-only bindings: Name, PublicId, SystemId,
/// InternalSubset, NodeName and NodeType. MapProperties registers each one under a name taken from
/// the string table. Each getter only wraps the current property value with fazb, so every read
/// reflects the object at that moment.
/// </summary>
internal sealed class DocumentTypeMap2 : BindingBase<knl>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string MappingName()
	{
		return StringTable.xmn(-74624268);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string TargetName()
	{
		return StringTable.xmn(-74797221);
	}

	protected override void MapProperties(BindingContext<knl>.PropertyBuilder generator)
	{
		// Each entry is registered with ValueKind.Readable and a null setter, so no write path is
		// supplied.
		generator.fazh(StringTable.xmn(-74890262), ValueKind.Readable, new System.Func<knl, BindingValue>(this.GetName), null);
		generator.fazh(StringTable.xmn(-74624485), ValueKind.Readable, new System.Func<knl, BindingValue>(this.GetPublicId), null);
		generator.fazh(StringTable.xmn(-74624502), ValueKind.Readable, new System.Func<knl, BindingValue>(this.GetSystemId), null);
		generator.fazh(StringTable.xmn(-74624507), ValueKind.Readable, new System.Func<knl, BindingValue>(this.GetInternalSubset), null);
		generator.fazh(StringTable.xmn(-74797419), ValueKind.Readable, new System.Func<knl, BindingValue>(this.GetNodeName), null);
		generator.fazh(StringTable.xmn(-74797372), ValueKind.Readable, new System.Func<knl, BindingValue>(this.GetNodeType), null);
	}

	private BindingValue GetName(knl root)
	{
		return this.fazb(root.Name);
	}

	private BindingValue GetPublicId(knl root)
	{
		return this.fazb(root.PublicId);
	}

	private BindingValue GetSystemId(knl root)
	{
		return this.fazb(root.SystemId);
	}

	private BindingValue GetInternalSubset(knl root)
	{
		return this.fazb(root.InternalSubset);
	}

	private BindingValue GetNodeName(knl root)
	{
		return this.fazb(root.NodeName);
	}

	private BindingValue GetNodeType(knl root)
	{
		// The explicit object cast hands the node type to fazb as a boxed value.
		return this.fazb((object)root.NodeType);
	}
}
