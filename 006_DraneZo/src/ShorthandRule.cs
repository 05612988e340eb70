/// <summary>
/// Parses a property with ten keywords, registered once in the static constructor. Its initial
/// value is afnj, the same value that the last keyword maps to.
/// </summary>
internal sealed class ShorthandRule : NamedValueParser
{
	private static readonly Registry2<CssValue3> keywords;

	/// <summary>
	/// Runs once before first use. The registry is a static field handed out by reference, so every
	/// instance sees the same one.
	/// </summary>
	static ShorthandRule()
	{
		keywords = new Registry2<CssValue3>();
		keywords.fauj(StringDecoder2.GetString(1580411920), ValueCatalog.Palette.agbl);
		keywords.fauj(StringDecoder2.GetString(1580411939), ValueCatalog.Palette.agbm);
		keywords.fauj(StringDecoder2.GetString(1580718322), ValueCatalog.Palette.afnp);
		keywords.fauj(StringDecoder2.GetString(1580696434), ValueCatalog.Palette.afoc);
		keywords.fauj(StringDecoder2.GetString(1580457533), ValueCatalog.Palette.afoh);
		keywords.fauj(StringDecoder2.GetString(1580718625), ValueCatalog.Palette.afyx);
		keywords.fauj(StringDecoder2.GetString(1580668665), ValueCatalog.Palette.afyy);
		keywords.fauj(StringDecoder2.GetString(1580411952), ValueCatalog.Palette.agbn);
		keywords.fauj(StringDecoder2.GetString(1580412099), ValueCatalog.Palette.agbo);
		keywords.fauj(StringDecoder2.GetString(1580671978), ValueCatalog.Palette.afnj);
	}

	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580377615);
	}

	public override ValueKind2 GetValueType()
	{
		return ValueKind2.xkch;
	}

	public override bool __n9d64a99af659c8417d6daca9()
	{
		return false;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.afnj;
	}

	public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
	{
		return keywords;
	}
}
