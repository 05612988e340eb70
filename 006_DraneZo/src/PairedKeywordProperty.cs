/// <summary>
/// Inherited keyword property whose initial value is Palette.PairDefault. ComputeValue walks the
/// tokens through Floor() and builds a list of at most two values, and each rule below is enforced
/// by throwing PropertyHandlerBase.CreateShort. A type-35 token is looked up as a keyword.
/// PairDefault must stand alone and is returned by itself. At most one exclusive keyword and one
/// option keyword are allowed, and keyword and non-keyword tokens may not sit next to each other.
/// ResolveValue repeats a lone list item whose primitive type is not 23, so one value becomes a
/// pair.
/// </summary>
internal sealed class PairedKeywordProperty : ResolverBase4
{
	private static Registry2<CssValue3> keywords;

	static PairedKeywordProperty()
	{
		keywords = new Registry2<CssValue3>();
		keywords.Add(StringDecoder2.GetString(1580722351), Palette.PairDefault);
		keywords.Add(StringDecoder2.GetString(1580451763), Palette.PairExclusiveFirst);
		keywords.Add(StringDecoder2.GetString(1580451746), Palette.PairExclusiveSecond);
		keywords.Add(StringDecoder2.GetString(1580596178), Palette.PairOption1);
		keywords.Add(StringDecoder2.GetString(1580596187), Palette.PairOption2);
		keywords.Add(StringDecoder2.GetString(1580596160), Palette.PairOption3);
		keywords.Add(StringDecoder2.GetString(1580409420), Palette.PairOption4);
		keywords.Add(StringDecoder2.GetString(1580409415), Palette.PairOption5);
		keywords.Add(StringDecoder2.GetString(1580409438), Palette.PairOption6);
		keywords.Add(StringDecoder2.GetString(1580409453), Palette.PairOption7);
		keywords.Add(StringDecoder2.GetString(1580409441), Palette.PairOption8);
	}

	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580717151);
	}

	public override ValueKind2 GetValueType()
	{
		return ValueKind2.PairedKeyword;
	}

	public override bool IsInherited()
	{
		return true;
	}

	public override CssValue3 GetInitialValue()
	{
		return Palette.PairDefault;
	}

	public override Registry2<CssValue3> GetKeywords()
	{
		return keywords;
	}

	public override CssValue3 ComputeValue(IMeasurement token, StyleEngine engine)
	{
		CssValueList list = new CssValueList();
		bool hasExclusive = false;
		bool hasOption = false;
		for (; token != null; token = token.Floor())
		{
			if (token.GetInt16() == 35)
			{
				CssValue3 value = base.ComputeValue(token, engine);
				if (value == Palette.PairDefault)
				{
					if (token.Ceiling() != null || token.Floor() != null)
					{
						throw PropertyHandlerBase.CreateShort(token.GetInt16());
					}

					return value;
				}

				if (list.Length == 2 || token.Ceiling() != null && token.Ceiling().GetInt16() != 35)
				{
					throw PropertyHandlerBase.CreateShort(token.GetInt16());
				}

				if (value == Palette.PairExclusiveSecond || value == Palette.PairExclusiveFirst)
				{
					if (hasExclusive)
					{
						throw PropertyHandlerBase.CreateShort(token.GetInt16());
					}

					hasExclusive = true;
				}
				else
				{
					if (hasOption)
					{
						throw PropertyHandlerBase.CreateShort(token.GetInt16());
					}

					hasOption = true;
				}

				list.AddItem(value);
			}
			else
			{
				if (list.Length == 2 || token.Ceiling() != null && token.Ceiling().GetInt16() == 35)
				{
					throw PropertyHandlerBase.CreateShort(token.GetInt16());
				}

				list.AddItem(base.ComputeValue(token, engine));
			}
		}

		return list;
	}

	public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
	{
		if (value.CSSValueType == 2)
		{
			CssValueList list = (CssValueList)value;
			if (list.Length == 1)
			{
				if (((CssPrimitiveValue)list[0]).PrimitiveType != 23)
				{
					list.AddItem(list[0]);
				}
			}
		}

		return base.ResolveValue(element, engine, boundary, declaration, value, index);
	}
}
