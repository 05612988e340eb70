/// <summary>
/// A chained visitor that sets flag T off and flag L on in the scope before the base element check.
/// It hands target and pair classification, and its flags, to one AttributeRuleHandler that it
/// owns.
/// </summary>
internal sealed class StatePolicy : ChainedVisitor
{
	private AttributeRuleHandler attributeHandler = new AttributeRuleHandler();

	public StatePolicy()
	{
	}

	public override bool __n5e86a54b6ddd527ddee0fec7(Element6 element, ScopeContext2 scope)
	{
		scope.SetFlagT(false);
		scope.SetFlagL(true);
		return base.__n5e86a54b6ddd527ddee0fec7(element, scope);
	}

	public override CheckResult ClassifyTarget(ScopeContext2 scope)
	{
		return attributeHandler.ClassifyTarget(scope);
	}

	public override CheckResult ClassifyPair(ScopeContext2 first, ScopeContext2 second)
	{
		return attributeHandler.ClassifyPair(first, second);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override NodeFlags GetFlags()
	{
		return attributeHandler.GetFlags();
	}
}
