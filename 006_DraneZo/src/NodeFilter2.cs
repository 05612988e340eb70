/// <summary>
/// Matches when gxfr() is 1 and the options are duplex, or when it is 0 and they are not; any other
/// gxfr() value never matches.
/// </summary>
internal sealed class NodeFilter2 : RuleBase
{
	public override bool Matches(IDocumentOptions negated)
	{
		if (this.gxfr() == 1 && negated.IsDuplex())
		{
			return true;
		}
		if (this.gxfr() != 0)
		{
			return false;
		}
		return !negated.IsDuplex();
	}
}
