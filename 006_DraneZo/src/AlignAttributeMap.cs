/// <summary>
/// Exposes BlockElement.Align as one read-write binding property, keyed by names fetched from the
/// string table for the element, its namespace and the attribute.
/// </summary>
internal sealed class AlignAttributeMap : BindingBase<BlockElement>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string ElementName()
	{
		return StringTable.xmn(-74613988);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string NamespaceUri()
	{
		return StringTable.xmn(-74625644);
	}

	protected override void MapProperties(BindingContext<BlockElement>.PropertyBuilder builder)
	{
		builder.fazh(StringTable.xmn(-74625748), ValueKind.ReadWrite, GetAlign, SetAlign);
	}

	private BindingValue GetAlign(BlockElement element)
	{
		return fazb(element.Align);
	}

	private void SetAlign(BlockElement element, BindingValue value)
	{
		// A null value yields a null Align, and a value that is neither a string nor IConvertible
		// makes ChangeType throw.
		element.Align = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
	}
}
