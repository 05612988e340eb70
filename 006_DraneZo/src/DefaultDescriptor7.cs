/// <summary>
/// Describes a color-kind value whose default is ValueCatalog.Palette.afnf. Its keyword table is
/// built once in the static constructor and maps five decoded names to palette values. The first
/// keyword maps to the same value as the default.
/// </summary>
internal sealed class DefaultDescriptor7 : NamedValueParser
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetDisplayName()
	{
		return StringDecoder2.GetString(1580658437);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ValueKind2 GetKind()
	{
		return ValueKind2.Color;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool __n9d64a99af659c8417d6daca9()
	{
		return false;
	}

	public override CssValue3 GetDefaultValue()
	{
		return ValueCatalog.Palette.afnf;
	}

	/// <summary>
	/// Returns the one static registry, so every instance and caller shares the same object and
	/// sees any change made to it.
	/// </summary>
	public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
	{
		return DefaultDescriptor7.keywords;
	}

	static DefaultDescriptor7()
	{
		DefaultDescriptor7.keywords = new Registry2<CssValue3>();
		DefaultDescriptor7.keywords.fauj(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.afnf);
		DefaultDescriptor7.keywords.fauj(StringDecoder2.GetString(1580672149), ValueCatalog.Palette.afuv);
		DefaultDescriptor7.keywords.fauj(StringDecoder2.GetString(1580410321), ValueCatalog.Palette.afuw);
		DefaultDescriptor7.keywords.fauj(StringDecoder2.GetString(1580725851), ValueCatalog.Palette.afnm);
		DefaultDescriptor7.keywords.fauj(StringDecoder2.GetString(1580719903), ValueCatalog.Palette.afnt);
	}

	private static Registry2<CssValue3> keywords;
}
