/// <summary>
/// Resolves the non-inherited ValueKind2.OutlineColor property, whose initial value and only
/// registered keyword both map to ValueCatalog.Palette.Default; the static registry is built once.
/// ComputeValue accepts only tokens of type code 35. A label found in the registry returns
/// Palette.Default, and any other label goes to ColorParser.Parse. Any other type code throws the
/// exception from PropertyHandlerBase.CreateShort.
/// </summary>
internal sealed class ValueResolver2 : NamedValueParser
{
	private static Registry2<CssValue3> _colors;

	static ValueResolver2()
	{
		_colors = new Registry2<CssValue3>();
		_colors.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Default);
	}

	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580719449);
	}

	public override ValueKind2 GetValueType()
	{
		return ValueKind2.OutlineColor;
	}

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
		return _colors;
	}

	public override CssValue3 ComputeValue(IMeasurement value, StyleEngine engine)
	{
		if (value.GetInt16() == 35)
		{
			CssValue3 keywordValue = GetKeywords().Find(value.GetLabel());
			if (keywordValue != null)
			{
				if (keywordValue == ValueCatalog.Palette.Default)
					return keywordValue;
				throw PropertyHandlerBase.CreateIdent(value.GetLabel());
			}
			keywordValue = ColorParser.Parse(value.GetLabel());
			return keywordValue;
		}
		else
			throw PropertyHandlerBase.CreateShort(value.GetInt16());
	}
}
