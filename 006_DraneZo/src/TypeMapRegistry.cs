/// <summary>
/// Describes an enumeration-typed named value. Its key name and its two accepted keywords are
/// decoded strings, and a static registry maps the keywords to ValueCatalog.Palette.afxd and afni.
/// afni is the initial value.
/// </summary>
internal sealed class TypeMapRegistry : NamedValueParser
{
	private static Registry2<CssValue3> valueMap;
	static TypeMapRegistry()
	{
		valueMap = new Registry2<CssValue3>();
		valueMap.fauj(StringDecoder2.GetString(1580671431), ValueCatalog.Palette.afxd);
		valueMap.fauj(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.afni);
	}
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580657049);
	}
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.Enumeration;
	}
	public override bool __n9d64a99af659c8417d6daca9()
	{
		return true;
	}
	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.afni;
	}
	public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
	{
		return TypeMapRegistry.valueMap;
	}
}
