/// <summary>
/// Binds the Cite property of a wat object as one read-write value named from the string table.
/// Reads wrap the string with fazb, and writes convert the incoming value with Convert.ChangeType,
/// so null stores null.
/// </summary>
internal sealed class CiteMap : BindingBase<wat>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string MappingName()
	{
		return StringTable.xmn(-74614665);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string TargetName()
	{
		return StringTable.xmn(-74625644);
	}

	protected override void MapProperties(BindingContext<wat>.PropertyBuilder generator)
	{
		generator.fazh(StringTable.xmn(-74614513), ValueKind.ReadWrite, new System.Func<wat, BindingValue>(this.GetCite), new System.Action<wat, BindingValue>(this.SetCite));
	}

	private BindingValue GetCite(wat root)
	{
		return this.fazb(root.Cite);
	}

	private void SetCite(wat root, BindingValue value)
	{
		root.Cite = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
	}
}
