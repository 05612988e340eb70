/// <summary>
/// Exposes the Color, Face and Size properties of an oph object as three read-write bindings. Each
/// getter wraps the current value with fazb. Each setter turns the incoming value into a string
/// with Convert.ChangeType before assigning it.
/// </summary>
internal sealed class FontMap : BindingBase<oph>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string MappingName()
	{
		return StringTable.xmn(-74627908);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string TargetName()
	{
		return StringTable.xmn(-74625644);
	}

	protected override void MapProperties(BindingContext<oph>.PropertyBuilder generator)
	{
		generator.fazh(StringTable.xmn(-74890291), ValueKind.ReadWrite, new System.Func<oph, BindingValue>(this.GetColor), new System.Action<oph, BindingValue>(this.SetColor));
		generator.fazh(StringTable.xmn(-74942578), ValueKind.ReadWrite, new System.Func<oph, BindingValue>(this.GetFace), new System.Action<oph, BindingValue>(this.SetFace));
		generator.fazh(StringTable.xmn(-74891450), ValueKind.ReadWrite, new System.Func<oph, BindingValue>(this.GetSize), new System.Action<oph, BindingValue>(this.SetSize));
	}

	private BindingValue GetColor(oph root)
	{
		return this.fazb(root.Color);
	}

	private void SetColor(oph root, BindingValue value)
	{
		root.Color = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
	}

	private BindingValue GetFace(oph root)
	{
		return this.fazb(root.Face);
	}

	private void SetFace(oph root, BindingValue value)
	{
		root.Face = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
	}

	private BindingValue GetSize(oph root)
	{
		return this.fazb(root.Size);
	}

	private void SetSize(oph root, BindingValue value)
	{
		// Size is stored as text too: a number such as 12 becomes "12" using the current culture,
		// null stays null, and a value that is not IConvertible throws InvalidCastException.
		root.Size = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
	}
}
