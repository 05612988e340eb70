/*
 * Describes an inherited style property whose initial value is the palette's default keyword. Its
 * keyword registry is filled once in the static constructor and holds a single name mapped to that
 * same default.
 */
using System.Runtime.CompilerServices;

internal sealed class ForcedValueRule : IdentifierValueParserBase
{
	private static Registry2<CssValue3> keywords;

	[SpecialName]
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580378434);
	}

	[SpecialName]
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.ForcedValue;
	}

	[SpecialName]
	public override bool IsInherited()
	{
		return true;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.DefaultKeyword;
	}

	public override Registry2<CssValue3> GetKeywords()
	{
		return keywords;
	}

	static ForcedValueRule()
	{
		keywords = new Registry2<CssValue3>();
		keywords.Register(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.DefaultKeyword);
	}
}
