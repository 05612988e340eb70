/// <summary>
/// Binds nry under a StringTable name and namespace; DefineMappings is empty, so no properties,
/// constants or methods are exposed.
/// </summary>
internal sealed class EmptyNodeMap: BindingBase<nry>
{
	public override string LocalName
	{
		get
		{
			return StringTable.xmn(-74617240);
		}
	}

	public override string NamespaceUri
	{
		get
		{
			return StringTable.xmn(-74615118);
		}
	}

	protected override void DefineMappings(BindingContext<nry>.PropertyBuilder builder)
	{
	}
}
