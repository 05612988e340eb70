/// <summary>
/// Parses a property that has four keywords. Its initial value is a one-item list holding the first
/// keyword's value, and its computed value is a list with one entry for each node in a Floor chain.
/// </summary>
internal sealed class KeywordValueRule : NamedValueParser
{
	private static readonly Registry2<CssValue3> keywords;

	static KeywordValueRule()
	{
		keywords = new Registry2<CssValue3>();
		keywords.fauj(StringDecoder2.GetString(1580671978), ValueCatalog.Palette.afnj);
		keywords.fauj(StringDecoder2.GetString(1580674877), ValueCatalog.Palette.afol);
		keywords.fauj(StringDecoder2.GetString(1580455509), ValueCatalog.Palette.agqb);
		keywords.fauj(StringDecoder2.GetString(1580411004), ValueCatalog.Palette.agqo);
	}

	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580378323);
	}

	public override ValueKind2 GetValueType()
	{
		return ValueKind2.xkhg;
	}

	public override bool __n9d64a99af659c8417d6daca9()
	{
		return true;
	}

	public override CssValue3 GetInitialValue()
	{
		CssValueList valueList = new CssValueList();
		valueList.AddItem(ValueCatalog.Palette.afnj);
		return valueList;
	}

	public override CssValue3 ComputeValue(IMeasurement current, StyleEngine element)
	{
		CssValueList valueList = new CssValueList();
		// The body runs at least once, so current must not be null on entry. For a chain of three
		// nodes, the loop adds three items and then stops when Floor returns null.
		do
		{
			valueList.AddItem(base.ComputeValue(current, element));
			current = current.Floor();
		}
		while (current != null);
		return valueList;
	}

	public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
	{
		return keywords;
	}
}
