/// <summary>
/// Describes a non-inherited property to the value parser, supplying its key name, value kind 211
/// and a palette entry as its initial value.
/// </summary>
internal sealed class FormatDescriptor3 : ValueParserBase
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580378187);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ValueKind2 GetValueType()
	{
		return (ValueKind2)211;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsInherited()
	{
		return false;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.Standard2;
	}
}
