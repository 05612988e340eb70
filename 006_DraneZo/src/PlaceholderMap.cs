/// <summary>
/// Supplies an element name and an attribute name for ElementNode2, but ApplyDefaults adds nothing,
/// so this class registers no properties, constants or methods.
/// </summary>
internal sealed class PlaceholderMap : BindingBase<ElementNode2>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string ElementName()
	{
		return StringTable.GetString(-74618752);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string AttributeName()
	{
		return StringTable.GetString(-74618711);
	}

	protected override void ApplyDefaults(BindingContext<ElementNode2>.PropertyBuilder builder)
	{
	}
}
