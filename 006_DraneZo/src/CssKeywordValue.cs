/*
 * A self-closing value codec. Its keyword table is built once in the static constructor and shared
 * by every instance, and it maps two looked-up names to Registry6 defaults. DefaultValue returns
 * the value registered under the first name.
 */
using System.Runtime.CompilerServices;

internal sealed class CssKeywordValue : CodecBase
{
	private static Registry2<CssValue> keywords;

	static CssKeywordValue()
	{
		keywords = new Registry2<CssValue>();
		keywords.guzc(StringTable5.Lookup(-844747028), Registry6.Defaults.emys);
		keywords.guzc(StringTable5.Lookup(-844785155), Registry6.Defaults.enca);
	}

	[SpecialName]
	public override string KeywordName()
	{
		return StringTable5.Lookup(-844951947);
	}

	[SpecialName]
	public override ValueKind3 KeywordCode()
	{
		return (ValueKind3)275;
	}

	[SpecialName]
	public override bool IsSelfClosing()
	{
		return true;
	}

	public override CssValue DefaultValue()
	{
		return Registry6.Defaults.emys;
	}

	public override Registry2<CssValue> LookupTable()
	{
		return keywords;
	}
}
