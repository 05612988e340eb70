/// <summary>
/// Supplies a named property whose keyword registry is built once in the static constructor. It
/// maps three names to the Palette values Initial, Alternate and Secondary. Initial is also the
/// initial value, and the property reports that it uses inner properties.
/// </summary>
internal sealed class EntryRegistry2 : NamedValueParser
{
	private static Registry2<CssValue3> entries;

	static EntryRegistry2()
	{
		entries = new Registry2<CssValue3>();
		entries.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Initial);
		entries.Add(StringDecoder2.GetString(1580411365), ValueCatalog.Palette.Alternate);
		entries.Add(StringDecoder2.GetString(1580411377), ValueCatalog.Palette.Secondary);
	}

	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580376901);
	}

	public override ValueKind2 GetValueType()
	{
		return (ValueKind2)352;
	}

	public override bool IsUsingInnerProperties()
	{
		return true;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.Initial;
	}

	public override Registry2<CssValue3> GetEntries()
	{
		return entries;
	}
}
