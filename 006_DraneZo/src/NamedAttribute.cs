/*
 * Defines a non-inherited, keyword-typed property whose initial value is Palette.Default. Its
 * keyword registry maps two names to Default and Alternate.
 */
using System.Runtime.CompilerServices;

internal sealed class NamedAttribute : NamedValueParser
{
	private static Registry2<CssValue3> keywords;

	[SpecialName]
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580377031);
	}

	[SpecialName]
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.Keyword;
	}

	[SpecialName]
	public override bool IsInherited()
	{
		return false;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.Default;
	}

	public override Registry2<CssValue3> GetKeywords()
	{
		return keywords;
	}

	/// <summary>
	/// Builds the keyword registry once for the type, and all instances share it through
	/// GetKeywords.
	/// </summary>
	static NamedAttribute()
	{
		keywords = new Registry2<CssValue3>();
		keywords.Add(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.Default);
		keywords.Add(StringDecoder2.GetString(1580467970), ValueCatalog.Palette.Alternate);
	}
}
