/// <summary>
/// Defines an inherited property whose two keywords map to the palette's primary default and
/// alternate values, with the default as the initial value. The keyword registry is static, filled
/// once by the static constructor and shared by every instance.
/// </summary>
internal sealed class PrimaryRouteProvider : NamedValueParser
{
	private static Registry2<CssValue3> keywords;

	static PrimaryRouteProvider()
	{
		keywords = new Registry2<CssValue3>();
		keywords.Register(StringDecoder2.GetString(1580457336), ValueCatalog.Palette.PrimaryDefault);
		keywords.Register(StringDecoder2.GetString(1580457322), ValueCatalog.Palette.PrimaryAlternate);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580376814);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.PrimaryRoute;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsInherited()
	{
		return true;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.PrimaryDefault;
	}

	public override Registry2<CssValue3> GetKeywords()
	{
		return keywords;
	}
}
