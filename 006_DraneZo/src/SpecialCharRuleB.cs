/// <summary>
/// Required rule for property kind 152. Its static constructor maps three keywords to cjmm, cjya
/// and cjml. The default is cjya, the second of these entries. The rule overrides no reader, so it
/// uses the base ReadToken unchanged.
/// </summary>
internal sealed class SpecialCharRuleB : aask
{
	static SpecialCharRuleB()
	{
		SpecialCharRuleB.tokenMap = new cqn<CssValue2>();
		SpecialCharRuleB.tokenMap.cdrg(StringTable.cpps(-1036703843), ioj.iol.cjmm);
		SpecialCharRuleB.tokenMap.cdrg(StringTable.cpps(-1036946977), ioj.iol.cjya);
		SpecialCharRuleB.tokenMap.cdrg(StringTable.cpps(-1036696765), ioj.iol.cjml);
	}

	public override string Label
	{
		get
		{
			return StringTable.cpps(-1036914172);
		}
	}

	public override PropertyKey Kind
	{
		get
		{
			return (PropertyKey)152;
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
		return ioj.iol.cjya;
	}

	public override cqn<CssValue2> GetTokenMap()
	{
		return SpecialCharRuleB.tokenMap;
	}

	private static cqn<CssValue2> tokenMap;
}
