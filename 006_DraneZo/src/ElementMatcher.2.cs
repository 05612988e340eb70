/// <summary>
/// Yields match value 3 for nodes whose LocalName equals one string-table entry, else 0.
/// </summary>
internal sealed class ElementMatcher : aafp
{
	public override bff Match(ChildNode A_0)
	{
		if (A_0.LocalName == StringTable.bbaj(1815037489))
		{
			return (bff)3;
		}
		return (bff)0;
	}
}
