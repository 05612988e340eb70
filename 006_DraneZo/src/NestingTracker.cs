/// <summary>
/// Entering an element pushes a flag and increments a count, and leaving reverses both; both
/// methods always return false.
/// </summary>
internal sealed class NestingTracker : RuleBase2
{
	public override bool CanApply(Element6 n, ScopeContext2 c)
	{
		c.PushFlag(true);
		c.SetCountF(c.GetCountF() + 1);
		return false;
	}

	public override bool CanRestore(Element6 n, ScopeContext2 c)
	{
		c.SetCountF(c.GetCountF() - 1);
		c.PopFlag();
		return false;
	}
}
