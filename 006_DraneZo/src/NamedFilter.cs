/// <summary>
/// Describes a keyword-valued property whose registry, filled once in the static constructor, holds
/// a single keyword mapped to the same palette value that GetInitialValue returns, so that keyword
/// and the default resolve alike.
/// </summary>
internal sealed class NamedFilter : IdentifierValueParserBase
{
	private static Registry2<CssValue3> values;

	static NamedFilter()
	{
		values = new Registry2<CssValue3>();
		values.fauj(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.afni);
	}

	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580654754);
	}

	public override ValueKind2 GetValueType()
	{
		return ValueKind2.dkx;
	}

	public override bool __n9d64a99af659c8417d6daca9()
	{
		return false;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.afni;
	}

	public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
	{
		return values;
	}
}
