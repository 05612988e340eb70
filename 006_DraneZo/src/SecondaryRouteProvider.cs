/// <summary>
/// Defines an inherited property whose two keywords map to the palette's secondary alternate and
/// default values, with the default as the initial value. The keyword registry is static, filled
/// once by the static constructor and shared by every instance.
/// </summary>
internal sealed class SecondaryRouteProvider : NamedValueParser
{
	private static Registry2<CssValue3> keywords;

	static SecondaryRouteProvider()
	{
		keywords = new Registry2<CssValue3>();
		keywords.Register(StringDecoder2.GetString(1580692577), ValueCatalog.Palette.SecondaryAlternate);
		keywords.Register(StringDecoder2.GetString(1580692508), ValueCatalog.Palette.SecondaryDefault);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580377554);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.SecondaryRoute;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsInherited()
	{
		return true;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.SecondaryDefault;
	}

	public override Registry2<CssValue3> GetKeywords()
	{
		return keywords;
	}
}
