/// <summary>
/// Required rule for property kind 303. Its static constructor maps five keywords to tokens, and
/// cjmn is the default. ReadToken uses the base reader but replaces a cjof result with
/// GetDefaultToken. Because of this, input that reads as cjof comes back as cjmn, while every other
/// token passes through unchanged.
/// </summary>
internal sealed class SpecialCharRule : aask
{
	static SpecialCharRule()
	{
		SpecialCharRule.tokenMap = new cqn<CssValue2>();
		SpecialCharRule.tokenMap.cdrg(StringTable.cpps(-1036678264), ioj.iol.cjmn);
		SpecialCharRule.tokenMap.cdrg(StringTable.cpps(-1036660192), ioj.iol.cjtg);
		SpecialCharRule.tokenMap.cdrg(StringTable.cpps(-1036704554), ioj.iol.cjth);
		SpecialCharRule.tokenMap.cdrg(StringTable.cpps(-1036944393), ioj.iol.cjti);
		SpecialCharRule.tokenMap.cdrg(StringTable.cpps(-1036944506), ioj.iol.cjtj);
	}

	public override string Label
	{
		get
		{
			return StringTable.cpps(-1036691386);
		}
	}

	public override PropertyKey Kind
	{
		get
		{
			return (PropertyKey)303;
		}
	}

	public override bool IsRequired
	{
		get
		{
			return true;
		}
	}

	public override CssValue2 GetDefaultToken()
	{
		return ioj.iol.cjmn;
	}

	public override cqn<CssValue2> GetTokenMap()
	{
		return SpecialCharRule.tokenMap;
	}

	public override CssValue2 ReadToken(INumericValue value, CssEngine engine)
	{
		CssValue2 token = base.ReadToken(value, engine);
		if (token == ioj.iol.cjof)
		{
			return this.GetDefaultToken();
		}
		return token;
	}

	private static cqn<CssValue2> tokenMap;
}
