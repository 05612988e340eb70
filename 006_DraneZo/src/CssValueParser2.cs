/// <summary>
/// Parses a property value from a token chain. A type-35 token must name an entry in a registry
/// whose only entry maps to Registry6.Defaults.None; otherwise it throws. A type-36 token starts a
/// run in which every following token must also be type 36, and their texts become a ValueList. Any
/// other token type throws.
/// </summary>
internal sealed class CssValueParser2 : ValueTokenParser
{
	private static Registry2<CssValue> registry;

	static CssValueParser2()
	{
		registry = new Registry2<CssValue>();
		registry.Add(StringTable5.Lookup(-844747028), Registry6.Defaults.None);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string PropertyName()
	{
		return StringTable5.Lookup(-845010571);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ValueKind3 ValueKind()
	{
		return ValueKind3.Quotes;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool AcceptsMultiple()
	{
		return true;
	}

	public override CssValue DefaultValue()
	{
		return Registry6.Defaults.None;
	}

	public override Registry2<CssValue> Registry()
	{
		return registry;
	}

	public override CssValue ParseToken(Token4 token, ParseContext context)
	{
		switch (token.GetTokenType())
		{
		case 35:
		{
			CssValue value = Registry().Find(token.GetCssText());
			if (value == null)
			{
				throw ErrorFactory.InvalidKeyword(token.GetCssText());
			}
			return value;
		}
		case 36:
		{
			var list = new ValueList();
			while (token != null)
			{
				list.Add(CssTextValue.Create(token.GetCssText()));
				token = token.GetNext();
				if (token != null && token.GetTokenType() != 36)
				{
					throw ErrorFactory.UnexpectedToken(token.GetTokenType());
				}
			}
			// An odd count throws, naming the last, unpaired text.
			if (list.Length % 2 == 1)
			{
				throw ErrorFactory.UnpairedValue(list[list.Length - 1].CSSText);
			}
			return list;
		}
		default:
			throw ErrorFactory.UnexpectedToken(token.GetTokenType());
		}
	}
}
