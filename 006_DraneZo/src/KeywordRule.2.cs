/// <summary>
/// Optional rule for property kind 93. Its static constructor builds a token map with one keyword
/// mapped to cjmm, which is also the rule's default token.
/// </summary>
internal sealed class KeywordRule : ukn
{
	static KeywordRule()
	{
		KeywordRule.tokenMap = new cqn<CssValue2>();
		KeywordRule.tokenMap.cdrg(StringTable.cpps(-1036703843), ioj.iol.cjmm);
	}

	public override string Label
	{
		get
		{
			return StringTable.cpps(-1036760913);
		}
	}

	public override PropertyKey Kind
	{
		get
		{
			return (PropertyKey)93;
		}
	}

	public override bool IsRequired
	{
		get
		{
			return false;
		}
	}

	public override CssValue2 GetDefaultToken()
	{
		return ioj.iol.cjmm;
	}

	public override cqn<CssValue2> GetTokenMap()
	{
		return KeywordRule.tokenMap;
	}

	private static cqn<CssValue2> tokenMap;
}
