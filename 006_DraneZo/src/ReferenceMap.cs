/// <summary>
/// Registers one callable entry on ParseOptions that looks up a string argument through bdki and
/// returns the result as a binding value.
/// </summary>
internal sealed class ReferenceMap : BindingBase<ParseOptions>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string MappingName()
	{
		return StringTable.xmn(-74644958);
	}

	protected override void MapProperties(BindingContext<ParseOptions>.PropertyBuilder generator)
	{
		generator.fazg(StringTable.xmn(-74616455), new System.Func<ParseOptions, BindingValue[], BindingValue>(this.Lookup));
	}

	private BindingValue Lookup(ParseOptions root, BindingValue[] parameters)
	{
		// The first argument must be present and must be a string.
		var managedParams = (string)parameters[0].abcg();

		var ret = root.bdki(managedParams);
		return this.fazb(ret);
	}
}
