/// <summary>
/// Describes a non-functional value type whose only registered keyword is built once in the static
/// constructor and maps to the same default that GetInitialValue returns. ParseValue first tries
/// gveb and falls back to the base parser when that gives null. A parsed percentage or length whose
/// numeric value in its own unit is below zero is rejected through fapf with the value's text,
/// while zero passes.
/// </summary>
internal sealed class KeywordValueDescriptor : CodecBase
{
	static KeywordValueDescriptor()
	{
		Registry2<CssValue> registry = new Registry2<CssValue>();
		registry.guzc(StringTable5.Lookup(-844740210), Registry6.Defaults.emyp);
		keywordValues = registry;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string TypeName()
	{
		return StringTable5.Lookup(-844957034);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ValueKind3 ValueKind()
	{
		return (ValueKind3)383;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsFunctional()
	{
		return false;
	}

	public override CssValue GetInitialValue()
	{
		return Registry6.Defaults.emyp;
	}

	public override Registry2<CssValue> GetKeywordValues()
	{
		return keywordValues;
	}

	public override CssValue ParseValue(Token4 token, ParseContext context)
	{
		CssValue value = gveb(token, context);
		if (value == null)
		{
			value = base.ParseValue(token, context);
		}
		ComputedValue computed = value as ComputedValue;
		if (computed != null)
		{
			if (computed is PercentageValue2 || computed is LengthValue3)
			{
				if (computed.__n46fe45048aebd2d79526922d(computed.PrimitiveType) < 0f)
				{
					throw ParseErrors.fapf(computed.CSSText);
				}
			}
		}
		return value;
	}

	private static Registry2<CssValue> keywordValues;
}
