/// <summary>
/// Declaration whose engine comes from its rule, which ParentRule then returns.
/// </summary>
internal sealed class RuleStyleDeclaration : CssStyleDeclaration
{
	private ICssRule parentRule;

	public override ICssRule ParentRule => parentRule;

	public RuleStyleDeclaration(yej rule)
		: base(rule.gpsl().Engine)
	{
		parentRule = rule;
	}
}
