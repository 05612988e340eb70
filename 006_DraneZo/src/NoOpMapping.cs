/// <summary>
/// Binding for wbn with a name and key from StringTable but no properties, because DefineMappings
/// adds nothing to the builder.
/// </summary>
internal sealed class NoOpMapping : BindingBase<wbn>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string MappingName()
	{
		return StringTable.xmn(-74624014);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string MappingKey()
	{
		return StringTable.xmn(-74624226);
	}

	protected override void DefineMappings(BindingContext<wbn>.PropertyBuilder _Params)
	{
	}
}
