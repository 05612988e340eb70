/// <summary>
/// Supplies the keyword table for a parser whose values are the nine Palette widths from
/// UltraCondensed through UltraExpanded. The table is filled once by the static constructor and
/// shared by every instance through GetKeywords. NamedValueParser.ComputeValue lowercases the input
/// label before looking it up here. The property is inherited, its value type is Keyword, and its
/// initial value is Palette.Normal, which is also one of the registered keywords.
/// </summary>
internal sealed class KeywordValueParser : NamedValueParser
{
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580655372);
	}

	public override ValueKind2 GetValueType()
	{
		return ValueKind2.Keyword;
	}

	public override bool IsInherited()
	{
		return true;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.Normal;
	}

	public override Registry2<CssValue3> GetKeywords()
	{
		return KeywordValueParser.keywords;
	}

	static KeywordValueParser()
	{
		KeywordValueParser.keywords = new Registry2<CssValue3>();
		KeywordValueParser.keywords.Add(StringDecoder2.GetString(1580657396), ValueCatalog.Palette.UltraCondensed);
		KeywordValueParser.keywords.Add(StringDecoder2.GetString(1580657282), ValueCatalog.Palette.ExtraCondensed);
		KeywordValueParser.keywords.Add(StringDecoder2.GetString(1580657320), ValueCatalog.Palette.Condensed);
		KeywordValueParser.keywords.Add(StringDecoder2.GetString(1580657336), ValueCatalog.Palette.SemiCondensed);
		KeywordValueParser.keywords.Add(StringDecoder2.GetString(1580671978), ValueCatalog.Palette.Normal);
		KeywordValueParser.keywords.Add(StringDecoder2.GetString(1580660039), ValueCatalog.Palette.SemiExpanded);
		KeywordValueParser.keywords.Add(StringDecoder2.GetString(1580660051), ValueCatalog.Palette.Expanded);
		KeywordValueParser.keywords.Add(StringDecoder2.GetString(1580660064), ValueCatalog.Palette.ExtraExpanded);
		KeywordValueParser.keywords.Add(StringDecoder2.GetString(1580659983), ValueCatalog.Palette.UltraExpanded);
	}

	private static Registry2<CssValue3> keywords;
}
