/*
 * Defines an inherited, keyword-only property whose initial value is Normal. Its keyword registry
 * is filled once in the static constructor and maps its one keyword to that same Normal value.
 * Parsing is left to ResolverBase4.
 */
using System.Text;
using Values = ValueCatalog;

internal sealed class SingleValueSyntax : ResolverBase4
{
	private static Registry2<CssValue3> keywords;
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580379753);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.KeywordOnly;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsInherited()
	{
		return true;
	}

	public override CssValue3 GetInitialValue()
	{
		return Values.Palette.Normal;
	}

	public override Registry2<CssValue3> GetKeywords()
	{
		return keywords;
	}

	static SingleValueSyntax()
	{
		keywords = new Registry2<CssValue3>();
		keywords.Add(StringDecoder2.GetString(1580722351), Values.Palette.Normal);
	}
}
